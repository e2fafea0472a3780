/*
 * Asset-held singleton exposing a reportage time scale and the list of available reportage data.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Manager/ReportageManager", fileName = "ReportageManager")]
public class ReportageManager : VerticalSys.SingletonScriptableObject<ReportageManager> {
	public float reportageTimeScale = 1.0f;
	public List<ReportageData> availableReportageData = new List<ReportageData>();
}
