using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// The common dialogs: ComAlart and ComRetryAlart as a screen polls them, each button pressed through
// the path a touch takes (mouse → TouchManager → UICManager → BaseUIC → ComDisp2DAlart / ComDisp2DRetryAlart).
public class DialogTests
{
	// Where the shipped window layouts (Resources/Layout/layout/win_alart) put the buttons.
	const float NO_X = 340, YES_X = 620, OK_X = 480, BUTTON_Y = 455;

	// A screen's frame: ComUpdate has run the common 2D screen, then the screen polls the dialog.
	public class PollingScreen : MonoBehaviour
	{
		public readonly List<ComAlart.eButton> Answers = new List<ComAlart.eButton>();
		public bool OpenWhenAnswered;

		void Update()
		{
			ComAlart.eButton button = ComAlart.GetInputButton();
			if (button == ComAlart.eButton.NONE) return;
			Answers.Add(button);
			OpenWhenAnswered |= ComAlart.ChkWindowDisp();
		}
	}

	static void WithScreen(Action<PollingScreen> test)
	{
		GameStart.Ensure();
		PollingScreen screen = new GameObject("DialogTests").AddComponent<PollingScreen>();
		// A window another test left closes, and an answer it left is polled away.
		ComAlart.SetWindowClose();
		ComDisp2DRetryAlart.DispReq = false;
		Application.RunFrames(10);
		screen.Answers.Clear();
		try {
			test(screen);
		} finally {
			ComAlart.SetWindowClose();
			ComDisp2DRetryAlart.DispReq = false;
			Application.RunFrames(10);
			UnityEngine.Object.Destroy(screen.gameObject);
			Application.RunFrames(1);
		}
	}

	// Whether a text label on screen (FontObject's labels, which a TextView's Draw sets) holds the text.
	static bool LabelShows(string text)
	{
		foreach (FontObject.PoolItem item in ((IDictionary)typeof(FontObject).GetField("s_list", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Values)
			if (item.guitext_enable && item.guitext_text.Contains(text)) return true;
		return false;
	}

	[Fact]
	public void YesNoWindow_CountsAsOpenUntilClosedAndGivesTheTappedButtonOnceAfter()
	{
		WithScreen(screen =>
		{
			ComAlart.SetNormalSWindowYesNo(-1, "question");
			Assert.True(ComAlart.ChkWindowDisp());
			Application.RunFrames(2);
			Assert.True(ComAlart.ChkWindowDisp());
			Assert.True(LabelShows("question"));

			GameStart.Tap(NO_X, BUTTON_Y);
			Application.RunFrames(20);

			Assert.Equal(new List<ComAlart.eButton> { ComAlart.eButton.CANCEL }, screen.Answers);
			Assert.False(screen.OpenWhenAnswered);
			Assert.False(ComAlart.ChkWindowDisp());
			Assert.False(LabelShows("question"));
		});
	}

	[Fact]
	public void YesNoWindow_OnlyItsShownUngreyedButtonsAnswer()
	{
		WithScreen(screen =>
		{
			ComAlart.SetNormalSWindowYesNo(-1, "question");
			ComAlart.SetNormalSWindowOk(-1, "ignored while the first is open");
			Application.RunFrames(2);
			ComAlart.SetButtonGrayOut(ComAlart.eButton.DECIDE, true);

			GameStart.Tap(OK_X, BUTTON_Y);
			GameStart.Tap(OK_X, 280);
			GameStart.Tap(YES_X, BUTTON_Y);
			Application.RunFrames(20);
			Assert.Empty(screen.Answers);
			Assert.True(ComAlart.ChkWindowDisp());

			ComAlart.SetButtonGrayOut(ComAlart.eButton.DECIDE, false);
			GameStart.Tap(YES_X, BUTTON_Y);
			Application.RunFrames(20);
			Assert.Equal(new List<ComAlart.eButton> { ComAlart.eButton.DECIDE }, screen.Answers);
		});
	}

	// The reward window (ComAlartWindow, an achievement's reward): it shows over the screen and its yes takes the tap,
	// closes it and is given once after.
	[Fact]
	public void RewardWindow_ShowsAndItsTappedYesClosesItAndAnswersOnce()
	{
		WithScreen(screen =>
		{
			ComAlartWindow.SetRewardWindowYesNo(null, false, -1, "reward?");
			Application.RunFrames(10);
			Assert.True(ComAlartWindow.ChkWindowDisp());

			GameStart.Tap(YES_X, BUTTON_Y);
			Application.RunFrames(20);
			Assert.False(ComAlartWindow.ChkWindowDisp());
			Assert.Equal(ComAlartWindow.eButton.DECIDE, ComAlartWindow.GetInputButton());
			Assert.Equal(ComAlartWindow.eButton.NONE, ComAlartWindow.GetInputButton());
		});
	}

	// The error page's maintenance window: "web page" (DECIDE) answers at once and leaves the window open.
	[Fact]
	public void ClearOffButton_AnswersAtOnceAndLeavesTheWindowOpen()
	{
		WithScreen(screen =>
		{
			ComAlart.SetNormalSMWindowYesNo(-1, "maintenance");
			ComAlart.SetButtonClearOffReq(ComAlart.eButton.DECIDE);
			Application.RunFrames(2);

			GameStart.Tap(YES_X, BUTTON_Y);
			Application.RunFrames(20);
			Assert.Equal(new List<ComAlart.eButton> { ComAlart.eButton.DECIDE }, screen.Answers);
			Assert.True(screen.OpenWhenAnswered);
			Assert.True(ComAlart.ChkWindowDisp());

			GameStart.Tap(NO_X, BUTTON_Y);
			Application.RunFrames(20);
			Assert.Equal(new List<ComAlart.eButton> { ComAlart.eButton.DECIDE, ComAlart.eButton.CANCEL }, screen.Answers);
			Assert.False(ComAlart.ChkWindowDisp());
		});
	}

	// The item's info window (its layout did not ship, and SetDispStart threw every frame): it opens, and its
	// close (the close button's place, 755 185) answers CLOSE and closes it.
	[Fact]
	public void ItemInfoWindow_OpensAndItsCloseClosesIt()
	{
		WithScreen(screen =>
		{
			ComAlart.SetItemInfoWindow(-1, 7);
			Application.RunFrames(2);
			Assert.True(ComAlart.ChkWindowDisp());

			GameStart.Tap(755, 185);
			Application.RunFrames(20);
			Assert.Equal(new List<ComAlart.eButton> { ComAlart.eButton.CLOSE }, screen.Answers);
			Assert.False(ComAlart.ChkWindowDisp());
		});
	}

	// URLRequestManager's retry dialog (a request whose body never came): the request waits for the answer; Retry
	// sends it again, Cancel fails it and asks for the error page.
	[Fact]
	public void RetryWindow_HoldsTheRequestUntilRetrySendsItAgainOrCancelFailsIt()
	{
		WithScreen(screen =>
		{
			int sent = 0, failed = 0;
			URLRequest request = new URLRequest("http://127.0.0.1/", (www, encrypt) => sent++, (www, encrypt, timeOut) => failed++) { Emulation = true };
			try {
				URLRequestManager.Instance.RequestRetryWait(request);
				Application.RunFrames(30);
				Assert.True(ComDisp2DRetryAlart.DispFg);
				Assert.Equal(0, sent);
				GameStart.Tap(YES_X, BUTTON_Y);
				Application.RunFrames(40);
				Assert.Equal(1, sent);
				Assert.False(ComDisp2DRetryAlart.DispFg);

				URLRequestManager.Instance.RequestRetryWait(request);
				Application.RunFrames(2);
				GameStart.Tap(NO_X, BUTTON_Y);
				Application.RunFrames(20);
				Assert.Equal(1, failed);
				Assert.Equal(1, sent);
				Assert.True(ComDisp2DJumpSceneRequest.ErrorPage_IsRequest());
			} finally {
				GameStart.DropErrorPage();
			}
		});
	}
}
