using UnityEngine;

public class UIControl : MonoBehaviour
{
	/// <summary>
	/// The countdown at the start of the race
	/// </summary>
	public RaceStartCountdown countdown;
	
	public ControlButtons controlButtons;
	public PlayerHUD gameStatus;
	public RaceFinishedOverlay raceFinishedOverlay;
	
	public GameObject menuButton;
	public GameObject pauseWindow;

	private bool raceFinished;
	private bool inputEnabled = true;

	public void Init()
	{
		countdown.Init();
	}
	
	/// <summary>
	/// Initializes once the racer and racer target are determined and the rest
	/// of managers are initialized.
	/// </summary>
	public void LateInit()
	{
		
		gameStatus.Init();
	}
	
	/// <summary>
	/// Plays the race start countdown animation with seconds provided (usually 3)
	/// </summary>
	/// <param name="seconds">Seconds.</param>
	public void StartCountdown(int seconds)
	{
		countdown.Play(seconds);
	}
	
	public void SetRaceFinishedText(string text)
	{
		raceFinishedOverlay.SetText(text);
	}
	
	public void SetForRaceFinished()
	{
		menuButton.SetActive(false);
		controlButtons.Toggle(false);
		gameStatus.Toggle(false);
		
		raceFinishedOverlay.Show(true);
		
		pauseWindow.SetActive(false);
		// Once this is set, EscapeAction no longer opens or closes the pause window.
		raceFinished = true;
	}
	
	private void TogglePauseWindow(bool enable)
	{
		pauseWindow.SetActive(enable);
		// The HUD, control buttons and menu button are hidden exactly while the pause window is
		// open.
		gameStatus.Toggle(!enable);
		controlButtons.Toggle(!enable);
		menuButton.SetActive(!enable);
	}
	
	public void ToggleButtonsAndHUD(bool enable)
	{
		// Unlike TogglePauseWindow, this leaves the menu button and pause window as they are.
		controlButtons.gameObject.SetActive(enable);
		gameStatus.gameObject.SetActive(enable);
	}
	
	
	public void EscapeAction()
	{
		// Escape toggles pause from GameController's state. It is ignored after the race ends or
		// after MenuAction.
		if (inputEnabled && !raceFinished)
		{
			if (GameController.instance.isPaused)
				ResumeAction();
			else PauseAction();
		}
	}
	
	void PauseAction()
	{
		if (inputEnabled)
		{
			TogglePauseWindow(true);
			GameController.instance.Pause();
		}
	}

	void ResumeAction()
	{
		if (inputEnabled)
		{
			TogglePauseWindow(false);
			GameController.instance.Resume();
		}
	}

	void MenuAction()
	{
		// Input is turned off first, so an escape press during the return to the menu cannot
		// reopen the pause window.
		inputEnabled = false;
		GameController.instance.GoBackToMenu();
		pauseWindow.SetActive(false);
		raceFinishedOverlay.Show(false);
	}
}
