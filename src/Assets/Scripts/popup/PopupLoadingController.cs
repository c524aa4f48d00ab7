/*
 * Loading-screen popup that appears and disappears at once, with no slide. START snaps it to the
 * shown spot. END snaps it back and tells the list controller it is hidden, which reports the
 * loading state to GameController. moveComplete handles END the same way if a slide completes.
 */
using UnityEngine;

public class PopupLoadingController : PopupController
{
	const string className = "PopupLoadingController";

	//---------------------------------------------------------
	void Awake()
	{
		popupID = PopupListController.POPUP_LOADING;
		// The parent's position becomes hidePosit in StartPopup.
		this.transform.position = this.transform.parent.transform.position;
		StartPopup();
		setState(STATE_POPUP_INIT);
	}

	void LateUpdate()
	{
		LateUpdatePopup();
	}

	//---------------------------------------------------------
	public override void stateStart()
	{
		trans.position = showPosit;
	}

	//---------------------------------------------------------
	public override void stateEnd()
	{
		trans.position = hidePosit;
		// Called directly here because no tween is started, so nothing else would report the popup
		// as hidden.
		getPopupListController().setHidePopup(popupID);
	}

	//---------------------------------------------------------
	public override void moveComplete(string index)
	{
		Util.print( className, "moveComplete()"+index );
		int indexValue = int.Parse(index);
		switch(indexValue)
		{
		case STATE_POPUP_START :
			break;
		case STATE_POPUP_END :
			getPopupListController().setHidePopup(popupID);
			break;
		}
	}

	//---------------------------------------------------------
}
