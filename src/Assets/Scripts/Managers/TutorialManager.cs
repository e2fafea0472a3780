/*
 * Holds the tutorial list and a showTuto flag; init hides the prompt and marks every listed
 * tutorial as not done.
 */
using System.Collections.Generic;
using UnityEngine;
using VerticalSys;

[CreateAssetMenu(menuName = "Manager/TutorialManager", fileName = "TutorialManager")]
public class TutorialManager : SingletonScriptableObject<TutorialManager> {

	public GameBool showTuto;
	public GameEvent promptTutorialEvent;

	public List<TutoId> tutorials = new List<TutoId>();
	
	public void init()
	{
		this.showTuto.Value = false;
		this.tutorials.ForEach(t => t.isDone = false);
	}

	/// <summary>
	/// These empty overrides turn the base singleton's lifecycle hooks into no-ops for this
	/// manager.
	/// </summary>
	public override void ScriptableObjectAwake() { }
	public override void MonoBehaviourAwake() { }
	public override void Start() { }
	public override void Update() { }
	public override void LateUpdate() { }
	public override void FixedUpdate() { }
	public override void OnApplicationQuit() { }
}
