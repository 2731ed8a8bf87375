/*
 * Root of the in-race HUD. Init reads the track to choose which widgets show and publishes the
 * static instance. SetTarget binds the speed, nitro and hitpoint widgets to one car, running Init
 * first if needed. Update then pushes the timer, nitro, speed, hitpoints, lap and position for
 * that car every frame. The reset button stays visible while either the track or the watcher
 * source allows it.
 */
using UnityEngine;
using MoPubLib;

public class PlayerHUD : MonoBehaviour
{
	/// <summary>
	/// Assigned in Init rather than Awake, so it stays null until Init has run.
	/// </summary>
	public static PlayerHUD instance;

	private bool initialized = false;

	public LapDisplay lapDisplay;
	public PositionDisplay positionDisplay;
	public TimeDisplay timeDisplay;
	public NitroDisplay nitroDisplay;
	public SpeedDisplay speedDisplay;

	public CollectedGoldDisplay collectedGoldDisplay;
	public HitpointDisplay hitpointDisplay;
	public CheckpointDisplay checkpointDisplay;
	public EliminationCountdownDisplay eliminationCountdownDisplay;
	public CheckpointCountdownDisplay checkpointCountdownDisplay;

	public WrongWayDisplay wrongWayDisplay;
	public RaceProgressBar raceProgressBar;

	private int targetID;
	private Timer timer;
	private TrackController track;

	private bool minimapEnabled;
	public GameObject minimap;
	
	private bool shouldShowPosition;

	public GameObject resetButton;
	private bool resettableByWatcher;
	private bool resettableByTrack;


	public void Init()
	{
		instance = this;
		
		timer = Timer.instance;
		track = TrackController.instance;
		
		lapDisplay.Init(track.lapCount);
		if (!track.ShouldShowLaps())
			lapDisplay.Hide();
			
		// Checkpoint races show a checkpoint counter in place of the position, and Update then
		// stops querying racer positions.
		shouldShowPosition = !track.IsCheckpointRace();
		
		if (!shouldShowPosition)
		{
			checkpointDisplay.Init(track.GetTotalCheckpoints());
			checkpointDisplay.Toggle(true);
			
			positionDisplay.Toggle(false);
		}
		else
		{
			positionDisplay.Init(track.racerCount);
			positionDisplay.Toggle(true);
			
			checkpointDisplay.Toggle(false);
		}
		
		minimapEnabled = false;
		
		if (minimapEnabled)
			MinimapCam.Create();
		else
			minimap.SetActive(false);

		eliminationCountdownDisplay.Init();

		initialized = true;
	}
	public void SetTarget(Car target)
	{
		// Lets SetTarget be the first call made; the timer and track references come from Init.
		if (!initialized)
			Init();

		// Update uses this id for the position and lap lookups.
		targetID = target.id;

		// The car needs Drivetrain and Nitro components, because both displays read them as soon
		// as they are bound.
		speedDisplay.SetTarget(target.GetComponent<Drivetrain>());
		nitroDisplay.SetTarget(target.GetComponent<Nitro>());
		
		hitpointDisplay.SetTarget(target);
		
		collectedGoldDisplay.Refresh();
	}
	
	private void Update()
	{
		// HUD items refresh
		timeDisplay.SetTime(timer.FormattedTime);
		
		nitroDisplay.Refresh();
		speedDisplay.Refresh();
		
		hitpointDisplay.Refresh();
		
		if (shouldShowPosition)
			positionDisplay.Set(track.GetRacerPosition(targetID));
		
		lapDisplay.Set(track.GetRacerDisplayLap(targetID), false);
	}

	public void CollectedGold(int gold)
	{
		collectedGoldDisplay.AddCollected(gold);
	}
	
	public void BestLapAchieved(float time)
	{
	}
	
	public void ShowWrongWay()
	{
		wrongWayDisplay.Toggle(true);
	}
	
	public void HideWrongWay()
	{
		wrongWayDisplay.Toggle(false);
	}

	/// <summary>
	/// Example: the track enables the button and the watcher later disables it; the track flag is
	/// still true, so the button stays shown. Any id other than Track counts as the watcher.
	/// </summary>
	public void ToggleResetButton(bool enable, ResetSourceID id)
	{
		if (id == ResetSourceID.Track)
			resettableByTrack = enable;
		else
			resettableByWatcher = enable;

		resetButton.SetActive(resettableByTrack || resettableByWatcher);
	}

	private void ResetAction()
	{
		GameController.instance.ResetCar(0);
	}

	public void Toggle(bool enable)
	{
		gameObject.SetActive(enable);
	}

	public void RacerEliminated(int racerID)
	{
		raceProgressBar.RemoveRacer(racerID);
	}
}
