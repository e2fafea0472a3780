using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Manager/ReportageManager", fileName = "ReportageManager")]
public class ReportageManager : QuariBex.SingletonScriptableObject<ReportageManager> {
	public float reportageTimeScale = 1.0f;
	public List<ReportageData> availableReportageData = new List<ReportageData>();
}
