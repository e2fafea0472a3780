/*
 * Refreshes objective and bonus lines and totals their rewards.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ObjectiveUIController : MonoBehaviour {

	public List<ObjectiveUILineController> objectiveLineCtrls = new List<ObjectiveUILineController>();

	public BonusUILineController bonusLineCtrl;

	public void refreshObjectives()
	{
		this.objectiveLineCtrls.ForEach(o => o.refreshDisplay());
		this.bonusLineCtrl.refreshDisplay();
	}

	public int getTotalRewardFromCompleteObjectives()
	{
		int totalRewardSum = 0;
		foreach(ObjectiveUILineController o in this.objectiveLineCtrls)
		{
			if(o.isComplete())
			{
				totalRewardSum += o.currentRewardValue.Value;
			}
		}
		// Completed lines add their reward, and the bonus adds reward times its count: rewards 10
		// and 20 plus a bonus of 5 at count 3 give 45.
		totalRewardSum += this.bonusLineCtrl.todayRewardValue.Value * this.bonusLineCtrl.currentObjectiveValue.Value;
		return totalRewardSum;
	}
}
