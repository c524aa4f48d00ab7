/*
 * Arithmetic quiz popup. Each time it is shown, it builds a new question of the form a X b + c =?
 * and spreads four consecutive candidate answers over the answer buttons. Its scene position is
 * the shown spot, and it sits 2 units lower while hidden, so START slides it up. When that slide
 * ends, it enters ON. checkAnswer tells callers whether a chosen button index holds the right
 * answer.
 */
using UnityEngine;

public class PopupPGController : PopupController
{
	const string className = "PopupPGController";

	public tk2dTextMesh quizTxt;
	public GameObject[] answerList;
	private AnswerController[] answerController;
	private int answerIndexValue;

	/// <summary>
	/// value01 to value03 are the operands, and value04 is the correct result.
	/// </summary>
	private int value01 = 0;
	private int value02 = 0;
	private int value03 = 0;
	private int value04 = 0;
	/// <summary>
	/// Operator text placed between the numbers when building the question.
	/// </summary>
	private string string01 = "X";
	private string string02 = "+";
	private string string03 = "=?";
	private string[] quizAnswer = new string[4];

	//---------------------------------------------------------
	void Awake()
	{
		trans = transform;
		showPosit = trans.position;
		// The hidden spot is below the scene position, the reverse of StartPopup.
		hidePosit = showPosit + new Vector3(0, -2, 0);
		setState(STATE_POPUP_INIT);
	}

	//---------------------------------------------------------
	void Start()
	{
		// Fetches one AnswerController per answer button; makeQuiz needs this to have run.
		if(answerList != null && answerList.Length > 0)
		{
			answerController = new AnswerController[answerList.Length];

			for(int i = 0 ; i < answerList.Length ; i++)
			{
				answerController[i] = answerList[i].GetComponent<AnswerController>();
			}
		}
	}

	void LateUpdate()
	{
		LateUpdatePopup();
	}

	//----------------------------------------------------------------------
	public override void stateInit()
	{
		trans.position = hidePosit;
	}

	//----------------------------------------------------------------------
	public override void stateStart()
	{
		makeQuiz();
		trans.position = hidePosit;
		iTween.MoveTo( gameObject, iTween.Hash( "position", showPosit, "easeType", "easeOutExpo", "time", 1.0f, "delay", 0, "oncompletetarget", gameObject, "onComplete", "moveComplete", "onCompleteParams", "" + state ) );
	}

	//---------------------------------------------------------
	public override void stateEnd()
	{
		trans.position = showPosit;
		iTween.MoveTo( gameObject, iTween.Hash( "position", hidePosit, "easeType", "easeOutExpo", "time", 1.0f, "delay", 0, "oncompletetarget", gameObject, "onComplete", "moveComplete", "onCompleteParams", "" + state ) );
	}

	//---------------------------------------------------------
	public void makeQuiz()
	{
		// Random.Range with int arguments excludes the upper bound, so a is 0 to 9, b is 0 to 5
		// and c is 0 to 49, giving results from 0 to 94.
		value01 = Random.Range(0, 10);
		value02 = Random.Range(0, 6);
		value03 = Random.Range(0, 50);

		// With a=3, b=4 and c=10, this shows "3X4+10=?".
		quizTxt.text = value01 + string01 + value02 + string02 + value03 + string03;
		quizTxt.Commit();

		// The correct answer, e.g. 3*4+10 = 22.
		value04 = value01  * value02 + value03;

		// Slot index for the correct answer; the other slots get the next three numbers.
		answerIndexValue = Random.Range(0, 4);
		for(int i = 0 ; i < quizAnswer.Length ; i++)
		{
			// Index i=0 lands at answerIndexValue. With answerIndexValue 2 and result 22, the
			// slots become [24, 25, 22, 23].
			quizAnswer[(i + answerIndexValue)%quizAnswer.Length] = ""+(value04 + i);
		}

		// Button i gets slot i, so button order must match slot order for checkAnswer to be right.
		for(int i = 0 ; i < answerController.Length ; i++)
		{
			answerController[i].setAnswerInf(quizAnswer[i]);
		}
	}

	//---------------------------------------------------------
	public override void moveComplete(string index)
	{
		Util.print( className, "moveComplete()"+index );
		int indexValue = int.Parse(index);
		switch(indexValue)
		{
		case STATE_POPUP_START :
			// ON is entered only once the quiz has finished sliding in.
			setState(STATE_POPUP_ON);
			break;
		case STATE_POPUP_END :
			break;
		}
	}

	//---------------------------------------------------------
	public override void pressButtonOk()
	{
		base.pressButtonOk();
		setState(STATE_POPUP_END);
	}

	//---------------------------------------------------------
	public bool checkAnswer(int indexAnswer)
	{
		// True only for the slot chosen in the most recent makeQuiz.
		bool falgAnswer = false;
		if(indexAnswer == answerIndexValue)
		{
			falgAnswer = true;
		}
		return falgAnswer;
	}
	//---------------------------------------------------------
}
