/*
 * Runs one step of GuideManager's current guide over a bound window. It finds the guided control,
 * places a clone of it inside this window with a pointing arrow, and replays the clone's events on
 * the real control. A step ends on a control action, the control or bound window being destroyed,
 * a skip, or a timeout. Each ending calls GuideManager once, with mDone guarding against repeats,
 * and any Time.timeScale pause is undone on the first press or on close.
 */
using UnityEngine;
using System.Collections;

public class GuideWnd : BaseWindow
{
	private const float FunctionStayTime = 2.5f;
	private const float FunctionAnimTime = 1.5f;

	private NewGuideBase mCurrentGuide;
	private GameObject mWindow;
	private GameObject mCloneControl;
	private UIButtonMessage mCloneButtonMessage;
	private Transform mControl;
	/// <summary>
	/// mStarted gates Process in ProcessClosed, so a window destroyed before Start never advances
	/// the guide.
	/// </summary>
	private bool mStarted;
	private bool mBegined;
	private bool mDone;
	private bool mPaused;

	public enum EDoneType
	{
		ControlAction = 0,
		ControlDestroy = 1,
		WindowClose = 2,
	}

	/// <summary>
	/// Hides the arrow, skip button and background until BeginGuide, started here, has placed them.
	/// </summary>
	public void Bind(GameObject window)
	{
		mWindow = window;
		mCurrentGuide = Singleton<GuideManager>.Instance.CurrentGuide;
		NGUITools.SetActive(transform.Find("Arrow").gameObject, false);
		NGUITools.SetActive(transform.Find("ButtonSkip").gameObject, false);
		NGUITools.SetActive(transform.GetComponent<UISprite>("Frame/Ground").gameObject, false);
		StartCoroutine(BeginGuide());
	}

	private void Start()
	{
		mStarted = true;
		if (mControl)
		{
			NGUITools.SetActive(mControl.gameObject, true);
		}
	}

	private void LateUpdate()
	{
		if (mBegined && !mDone)
		{
			// Catches the two passive end conditions; Unity's null check becomes true once
			// mControl or mWindow has been destroyed.
			if ((mCurrentGuide.DoneType == (int)EDoneType.ControlDestroy && !mControl) ||
				(mCurrentGuide.DoneType == (int)EDoneType.WindowClose && !mWindow))
			{
				// Set before Close so the OnClose or OnDestroy path in ProcessClosed does not call
				// Process a second time.
				mDone = true;
				Window<GuideWnd>.Close();
				Singleton<GuideManager>.Instance.Process();
			}
		}
	}

	/// <summary>
	/// Shared by OnClose and OnDestroy: restores the time scale if this step paused it, and
	/// advances the guide unless the step already ended.
	/// </summary>
	private void ProcessClosed()
	{
		if (mPaused)
		{
			mPaused = false;
			Time.timeScale = 1f;
		}
		if (mStarted && !mDone)
		{
			mDone = true;
			Singleton<GuideManager>.Instance.Process();
		}
	}

	private void OnClose()
	{
		ProcessClosed();
	}

	private void OnDestroy()
	{
		ProcessClosed();
	}

	private Transform FindControl(GameObject window, NewGuideBase guideBase)
	{
		// Tries the Control path under the bound window first; otherwise the part before the first
		// slash names a scene object found globally, so "ShopWnd/Grid/Item" finds ShopWnd and then
		// Grid/Item beneath it.
		Transform control = mWindow.transform.Find(mCurrentGuide.Control);
		if (!control)
		{
			string windowName = mCurrentGuide.Control;
			string childPath = null;
			int separator = mCurrentGuide.Control.IndexOf('/');
			if (separator > 0)
			{
				windowName = mCurrentGuide.Control.Substring(0, separator);
				childPath = mCurrentGuide.Control.Substring(separator + 1);
			}
			GameObject windowObject = GameObject.Find(windowName);
			control = windowObject ? windowObject.transform : null;
			if (control && !string.IsNullOrEmpty(childPath))
			{
				control = control.Find(childPath);
			}
		}
		return control;
	}

	private IEnumerator BeginGuide()
	{
		yield return null;

		if (string.IsNullOrEmpty(mCurrentGuide.Control))
		{
			Window<GuideWnd>.Close();
			yield break;
		}

		if (!string.IsNullOrEmpty(mCurrentGuide.SendMessage))
		{
			mWindow.SendMessage(mCurrentGuide.SendMessage, mCurrentGuide, SendMessageOptions.DontRequireReceiver);
		}
		if (mWindow)
		{
			FindControl(mWindow, mCurrentGuide);
		}

		// Delay is in milliseconds: 500 at a time scale of 1 waits 0.5 seconds.
		yield return new WaitForSeconds(mCurrentGuide.Delay * Time.timeScale * 0.001f);

		mPaused = mCurrentGuide.Pause != 0;
		if (mPaused)
		{
			Time.timeScale = 0f;
		}

		mControl = mWindow ? FindControl(mWindow, mCurrentGuide) : null;
		if (!mControl)
		{
			Debug.LogError(string.Format("Can not find control in guide: id={0} step={1} control={2}", mCurrentGuide.ID, mCurrentGuide.Step, mCurrentGuide.Control));
			OnSkipClicked(null);
			Window<GuideWnd>.Close();
			yield break;
		}

		mBegined = true;
		mControl.gameObject.SetActive(true);
		// The clone stands in for the control so its input reaches this window; its UIToggle is
		// removed because OnClick toggles the real control instead.
		mCloneControl = Instantiate<GameObject>(mControl.gameObject);
		UIToggle cloneToggle = mCloneControl.GetComponent<UIToggle>();
		if (cloneToggle)
		{
			Destroy(cloneToggle);
		}

		Transform cloneTransform = mCloneControl.transform;
		Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(WindowsRoot.UI.transform, mControl);
		// Copying local values under the original parent and then reparenting, which keeps world
		// position, places the clone over the control but inside this window.
		cloneTransform.parent = mControl.parent;
		cloneTransform.localPosition = mControl.localPosition;
		cloneTransform.localRotation = mControl.localRotation;
		cloneTransform.localScale = mControl.localScale;
		cloneTransform.parent = transform;
		if (bounds.center == Vector3.zero)
		{
			bounds.center = cloneTransform.localPosition;
			bounds.size = new Vector3(100f, 100f, 1f);
		}

		Camera uiCamera = NGUITools.FindInParents<Camera>(mControl);
		Rect screenRect = uiCamera.pixelRect;
		Vector3 centerPoint = uiCamera.WorldToScreenPoint(transform.TransformPoint(bounds.center));
		Vector3 minPoint = uiCamera.WorldToScreenPoint(transform.TransformPoint(bounds.min));
		Vector3 maxPoint = uiCamera.WorldToScreenPoint(transform.TransformPoint(bounds.max));
		// The step is skipped only when the centre and both corners all fall outside the camera's
		// pixel rect.
		if (!screenRect.Contains(centerPoint) && !screenRect.Contains(minPoint) && !screenRect.Contains(maxPoint))
		{
			Debug.LogError(string.Format("The control is outside screen: id={0} step={1} control={2}", mCurrentGuide.ID, mCurrentGuide.Step, mCurrentGuide.Control));
			OnSkipClicked(null);
			Window<GuideWnd>.Close();
			yield break;
		}

		mCloneButtonMessage = mCloneControl.GetComponent<UIButtonMessage>();
		if (mCloneButtonMessage)
		{
			// Disabled so the clone does not fire the button message itself; OnControlAction sends
			// it with the real control as argument.
			mCloneButtonMessage.enabled = false;
		}

		UIForwardEvents forwardEvents = mCloneControl.AddComponent<UIForwardEvents>();
		forwardEvents.target = gameObject;
		forwardEvents.onClick = true;
		forwardEvents.onDrag = true;
		forwardEvents.onPress = true;

		UIButton cloneButton = mCloneControl.GetComponent<UIButton>();
		if (cloneButton && !cloneButton.isEnabled)
		{
			cloneButton.isEnabled = true;
		}

		Transform arrowRoot = transform.Find("Arrow");
		arrowRoot.gameObject.SetActive(true);
		Transform arrow = arrowRoot.Find("Arrow" + mCurrentGuide.Arrow);
		if (arrow)
		{
			NGUITools.SetActive(arrow.gameObject, true);
			Vector3 arrowOffset = arrow.localPosition;
			Vector3 arrowPosition = bounds.center;
			if (mCurrentGuide.NoMove == 0)
			{
				// The arrow root moves to the bounds edge on the dominant axis of the chosen
				// arrow's offset, so an offset of (0, -80) moves it down by half the bounds
				// height.
				if (Mathf.Abs(arrowOffset.x) > Mathf.Abs(arrowOffset.y))
				{
					if (arrowOffset.x > 0f)
					{
						arrowPosition.x += bounds.size.x * 0.5f;
					}
					else
					{
						arrowPosition.x -= bounds.size.x * 0.5f;
					}
				}
				else if (arrowOffset.y > 0f)
				{
					arrowPosition.y += bounds.size.y * 0.5f;
				}
				else
				{
					arrowPosition.y -= bounds.size.y * 0.5f;
				}
			}
			arrowRoot.localPosition = arrowPosition;

			UILabel arrowLabel = arrow.GetComponentInChildren<UILabel>();
			if (arrowLabel)
			{
				arrowLabel.text = Localization.Get(mCurrentGuide.Text);
			}
		}

		// Destroy is deferred to the end of the frame, so childCount and the indices stay stable
		// during this loop.
		for (int index = 0; index < arrowRoot.childCount; index++)
		{
			Transform child = arrowRoot.GetChild(index);
			if (child != arrow)
			{
				Destroy(child.gameObject);
			}
		}

		transform.Find("ButtonSkip").gameObject.SetActive(mCurrentGuide.NoSkip == 0);
		NGUITools.SetActive(transform.GetComponent<UISprite>("Frame/Ground").gameObject, mCurrentGuide.HideBG == 0);
		if (mCurrentGuide.KeepTime > 0)
		{
			// KeepTime is in milliseconds and destroying the window ends the step through
			// OnDestroy, so 3000 closes it after three seconds.
			Destroy(gameObject, mCurrentGuide.KeepTime * 0.001f);
		}
	}

	private void OnClick()
	{
		// Replays on the real control what the clone cannot do: flip its toggle and play its
		// tween.
		UIToggle toggle = mControl ? mControl.GetComponent<UIToggle>() : null;
		if (toggle && toggle.enabled)
		{
			toggle.value = !toggle.value;
		}
		UIPlayTween playTween = mControl ? mControl.GetComponent<UIPlayTween>() : null;
		if (playTween && playTween.enabled)
		{
			playTween.Play(true);
		}
		if (string.IsNullOrEmpty(mCurrentGuide.Operation) || mCurrentGuide.Operation == "OnClick")
		{
			OnControlAction();
		}
	}

	private void OnPress(bool pressed)
	{
		if (mPaused)
		{
			Time.timeScale = 1f;
			mPaused = false;
		}
		// Operation chooses which event ends the step; the first press of any kind also unpauses
		// the game.
		if ((pressed && mCurrentGuide.Operation == "OnPress") || (!pressed && mCurrentGuide.Operation == "OnRelease"))
		{
			OnControlAction();
		}
	}

	private void OnDrag(Vector2 delta)
	{
		if (mCurrentGuide.Operation == "OnDrag")
		{
			OnControlAction();
		}
	}

	private void OnControlAction()
	{
		if (!mDone && mCurrentGuide.DoneType == (int)EDoneType.ControlAction)
		{
			mDone = true;
			Window<GuideWnd>.Close();
			Singleton<GuideManager>.Instance.Process();
		}
		// Runs even after the step has ended, so the real button's handler still receives the
		// click.
		if (mCloneButtonMessage && mCloneButtonMessage.target)
		{
			mCloneButtonMessage.target.SendMessage(mCloneButtonMessage.functionName, mControl ? mControl.gameObject : null, SendMessageOptions.DontRequireReceiver);
		}
	}

	private void OnSkipClicked(GameObject go)
	{
		// Ends through Skip rather than Process, and mDone stops ProcessClosed from calling
		// Process afterwards.
		mDone = true;
		Window<GuideWnd>.Close();
		Singleton<GuideManager>.Instance.Skip();
	}
}
