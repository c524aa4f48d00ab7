using UnityEngine;

// a PlayButtonController without the chapter icon
public class ShowHideButtonController : PlayButtonController
{
	void Awake()
	{
	}
}
