/*
 * Makes a warning blink while the "TS" character's or the tree's HP is at or below a fifth of its
 * maximum. It checks every half second. When the check passes, the warning moves 2.5 units up and
 * shows for a tenth of a second, then hides and checks again.
 */
using UnityEngine;

public class WarningController : MonoBehaviour {
	private const string className = "WarningController";
	private float checkTimeMax = 0.5f;
	private float displayTimeMax = 0.1f;
	public const int STATE_CHECK 	= 0;
	public const int STATE_DISPLAY	= 1;

	private int state;

	private float checkTime;
	private float displayTime;

	private CharTSController tommy;
	private CharTreeController tree;

	private Vector3 showPosit;
	private Vector3 hidePosit;

	private Transform trans;
	private MeshRenderer meshRenderer;

	// Use this for initialization
	void Start () {
		meshRenderer = GetComponent<MeshRenderer>();
		trans = transform;
		hidePosit = trans.position;

		showPosit = hidePosit + new Vector3(0f, 2.5f, 0f);

		getTommyTree();
	}	

	private void getTommyTree()
	{
		if(tommy == null)
		{
			tommy = GameObject.Find("TS").GetComponent<CharTSController>();
		}
		if(tree == null)
		{
			tree = GameObject.Find("tree").GetComponent<CharTreeController>();
		}
	}

	void LateUpdate()
	{
		if(state == STATE_CHECK)
		{
			if(checkTime >= checkTimeMax)
			{
				checkTime = 0f;
				// The check runs only when the half-second timer fills. The timer restarts whether
				// the check passes or not.
				if(checkDisplay())
				{
					setState(STATE_DISPLAY);
				}
			}
			else
			{
				checkTime += Time.deltaTime;
			}
		}
		else
		{
			if(displayTime >= displayTimeMax)
			{
				displayTime = 0f;
				setState(STATE_CHECK);
			}
			else
			{
				displayTime += Time.deltaTime;
			}
		}

	}

	public bool checkDisplay()
	{
		bool flag = false;
		getTommyTree();
		if(tommy.HP/tommy.HpMax <= 0.2f || tree.HP/tree.HpMax <= 0.2f)
		{
			flag = true;
		}

		return flag;
	}

	public void setState(int indexState)
	{
		state = indexState;
		switch(state)
		{
		case STATE_CHECK:
			// Hiding also restarts the check timer, so the next check comes half a second after
			// the flash.
			trans.position = hidePosit;
			checkTime = 0f;
			meshRenderer.enabled = false;
			break;
		case STATE_DISPLAY:
			trans.position = showPosit;
			meshRenderer.enabled = true;
			displayTime = 0f;
			break;
		}

	}

}
