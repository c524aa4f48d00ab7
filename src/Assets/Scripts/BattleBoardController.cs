using UnityEngine;

// the battle board: the HP bars of Tommy, the tree and the enemy's gate or boss
public class BattleBoardController : MonoBehaviour {

	private const string className = "BattleBoardController";

	public tk2dClippedSprite tommyHpBar;
	public tk2dClippedSprite treeHpBar;
	public tk2dClippedSprite enemyHpBar;
	public tk2dSprite enemyIcon;

	public void refreshTommyHp(float ratio) {
		setBar(tommyHpBar, ratio);
	}

	public void refreshTreeHp(float ratio) {
		setBar(treeHpBar, ratio);
	}

	public void refreshEnemyHp(float ratio) {
		setBar(enemyHpBar, ratio);
	}

	private void setBar(tk2dClippedSprite bar, float ratio) {
		bar.ClipRect = new Rect(0, 0, Mathf.Clamp01(ratio), 1);
	}

	// the enemy's side shows the gate
	public void changeTreeSprite() {
		enemyIcon.SetSprite("icon_gate");
	}

	// the enemy's side shows the boss
	public void changeBossSprite() {
		enemyIcon.SetSprite("icon_boss");
	}
}
