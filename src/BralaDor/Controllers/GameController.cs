/*
 * Runs the level flow of a shooting game as a singleton that lives across scene loads. Update
 * sends each frame to a handler chosen by gameState: preview, play, pause or menu back-key
 * navigation. OnSceneChanged is triggered by every level load. It counts aims, targets and the
 * total score, measures the scene bounds, resets all counters and then enters Preview or Game.
 * During play, gun and bullet callbacks move the bullet counter, the camera and the combo, and
 * GameMode checks the win and lose conditions each frame. The LevelCompleted coroutine then
 * freezes time, saves the best results, unlocks new content and shows the results dialog, and
 * NextLevel decides where to go after that.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BralaDor.Controllers;
using BralaDor.UI;
using UnityEngine.UI;
using BralaDor.Targets;
using System;
using UnityEngine.Events;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using DG.Tweening;
using BralaDor.Utils;

namespace BralaDor.Controllers
{
	/// <summary>
	/// Receives OnFire and OnDeactivateBullet through IGunEvent and IBulletEvent. SwitchGameState
	/// is the single point that changes gameState, the ads banner and the visible GUI screen
	/// together.
	/// </summary>
	public class GameController : Singleton<GameController>, IGunEvent, IBulletEvent
	{
		/// <summary>
		/// When true, a newly loaded level goes straight to Game and skips the Preview state.
		/// </summary>
		public bool debugMode;
		/// <summary>
		/// isOutOfScene uses its z and y as lower limits, and InitSceneOutTrigger uses its y as one
		/// of the two candidates for the trigger height.
		/// </summary>
		public GameObject SceneOutPoint;
		public GameObject SceneOutTrigger;
		public AudioMixer mainMixer;
		/// <summary>
		/// Direct children are screens looked up by name. Deeper descendants are never found by
		/// SwitchGui or GetGuiObject.
		/// </summary>
		public GameObject guiRoot;
		/// <summary>
		/// Parent of the score popups. ResetGuiEffects destroys everything under it.
		/// </summary>
		public GameObject guiEffects;
		public GameObject scoreHitPrefab;
		/// <summary>
		/// Used both as the popup flight time and as the Invoke delay before the score text
		/// updates, so the number changes when the popup arrives.
		/// </summary>
		public float scoreHitDuration;

		/// <summary>
		/// Loaded by NextLevel after a location or the whole game is finished. OnSceneChanged
		/// recognises it by this name.
		/// </summary>
		public string sceneCongratulationName;
		/// <summary>
		/// Number of stars a full score earns. Zero or less skips the star calculation, leaving
		/// only the guaranteed star.
		/// </summary>
		public int starsForScene = 3;
		public bool oneStarGaranted = true;

		public Text textAimCounter;
		public GameObject uiBulletCounter;
		public Text textBulletCounter;
		public GameObject uiTimer;
		public Text textTime;
		public Text textScore;
		public GameObject uiLimitScore;
		public Text textLimitScore;
		public Slider sliderScoreProgress;
		public Text textCombo;
		public GameObject uiReloadProgress;
		public Slider sliderReloadProgress;
		public float delayBeforeResults = 3f;
		/// <summary>
		/// Waited in realtime seconds, so it still elapses while Time.timeScale is 0.
		/// </summary>
		public float delayBeforeQuit = 2f;
		public Color colorCriticalTime = Color.red;
		public Color colorLimitScoreCompleted = Color.green;
		public bool showAdditionalInfo = false;

		/// <summary>
		/// The object named "scene" in the loaded level, or null if there is none. Its renderers
		/// define the bounds and the preview centre.
		/// </summary>
		[HideInInspector]
		public GameObject sceneRoot;
		/// <summary>
		/// Zero-sized bounds mean that no bounds are known. isOutOfBounds and InitSceneOutTrigger
		/// both check the magnitude before using them.
		/// </summary>
		[HideInInspector]
		public Bounds sceneRootBounds;

		/// <summary>
		/// Most recent bullet fired. The bullets-over check waits until it is null or destroyed.
		/// </summary>
		private GameObject lastBullet;
		[HideInInspector]
		public HashSet<GameObject> activeObjects;

		private int score;
		/// <summary>
		/// Multiplier applied by AddScore. AddCombo keeps it at 1 or more, and it drops back to 1
		/// when the last bullet is deactivated.
		/// </summary>
		private int combo = 1;
		/// <summary>
		/// Aims still to hit in the level. Reaching 0 triggers the completion check in GameMode.
		/// </summary>
		private int aim;
		private int target;
		private int totalScore;
		/// <summary>
		/// Remaining time, counted down in GameMode and clamped at exactly 0.
		/// </summary>
		private float timer;
		/// <summary>
		/// Lowered by OnFire with no floor, so it can go below zero. OnGUI shows negative values as
		/// 0.
		/// </summary>
		private int bulletsCounter;

		[HideInInspector]
		public float maxTime;//время игры
		[HideInInspector]
		public int maxBullets; //количество патронов
		[HideInInspector]
		public int maxTotalScore; //максмальный набранный счет на уровне

		/// <summary>
		/// Play time for the results, counted only while the level is not completed.
		/// </summary>
		private float resultTimer;
		private int resultBullets;
		/// <summary>
		/// Aim and target counts taken at level start. GetResults subtracts the current counts from
		/// them.
		/// </summary>
		private int resultBegAims;
		private int resultBegTargets;
		private GameState gameState;
		/// <summary>
		/// False during loading, so GameMode runs no completion checks until OnSceneChanged
		/// finishes.
		/// </summary>
		private bool isSceneLoaded = false;
		/// <summary>
		/// Set at the start of LevelCompleted so that only one result coroutine is started per
		/// level.
		/// </summary>
		private bool isLevelCompleted = false;
		/// <summary>
		/// Set by UnlockNew and read by NextLevel to route to the congratulation scene.
		/// OnSceneChanged clears it there.
		/// </summary>
		private bool isShowLocationCompleted = false;
		private bool isShowGameCompleted = false;
		private bool isLimitScoreCompleted = false;
		/// <summary>
		/// Makes the timer colour and shake happen once. ResetAll clears it.
		/// </summary>
		private bool isCriticalTime = false;
		private Transform cameraTransformInNormalMode;
		/// <summary>
		/// Original text colours, captured in Start so that ResetGameGUI can undo the critical-time
		/// and limit-reached highlighting.
		/// </summary>
		private Color colorTime;
		private Color colorScoreCompleted;
		/// <summary>
		/// Set by the ads or rate-dialog callback to end the waiting loop in the quit coroutines.
		/// </summary>
		private bool canQuit;

		private void Start()
		{
			// Translates the text fields, hooks the scene-change callback and pins the base scene,
			// so the controller and its GUI outlive level loads.
			Lang.s_Instance.TranslateTextFields();
			SceneManager.activeSceneChanged += OnSceneChanged;
			SetAllAsDontLoad();
			colorTime = textTime.color;
			colorScoreCompleted = textLimitScore.color;
			// Created here, so ResetAll and GameMode need Start to have run before they touch the
			// set.
			activeObjects = new HashSet<GameObject>();
		}

		private void OnDestroy()
		{
			// Removes the handler from the static scene-change event so that it is never called on
			// a destroyed controller.
			SceneManager.activeSceneChanged -= OnSceneChanged;
		}

		//устанавливаем объекты текущей(базовой) сцены как несбрасываемые
		private void SetAllAsDontLoad()
		{
			// At Start the active scene is the base scene, so only its root objects are kept
			// across loads.
			Scene s = SceneManager.GetActiveScene();
			foreach (GameObject go in s.GetRootGameObjects())
			{
				DontDestroyOnLoad(go);
			}
		}

		//определяем количество из сцены
		private int GetAimsFromScene()
		{
			int count = 0;
			// FindObjectsOfType returns only active objects. Counts drop as aims are deactivated
			// or destroyed, and GetResults relies on that.
			TargetDestructibleObject[] targets = FindObjectsOfType<TargetDestructibleObject>();
			foreach (TargetDestructibleObject target in targets)
			{
				if (target.isAim)
				{
					count++;
				}
			}
			return count;
		}

		private int GetTargetsFromScene()
		{
			int count = 0;
			Target[] targets = FindObjectsOfType<Target>();
			foreach (Target target in targets)
			{
				TargetDestructibleObject tdo = target.GetComponent<TargetDestructibleObject>();
				// Targets whose destructible component has a negative score are not counted. A
				// Target without that component always counts.
				if (tdo != null && tdo.score < 0)
				{
					continue;
				}
				count++;
			}
			return count;
		}

		//определяем количество очков с разрушаемых объектов сцены
		private int GetTotalScoreFromScene()
		{
			int count = 0;
			TargetDestructibleObject[] targets = FindObjectsOfType<TargetDestructibleObject>();
			foreach (TargetDestructibleObject target in targets)
			{
				// Only positive scores add up. Example: scores 10, -5 and 20 give 30.
				if (target.score > 0)
				{
					count += target.score;
				}
			}
			return count;
		}

		/// <summary>
		/// Coroutine that ends a level. The delay argument only decides whether to wait: any
		/// positive value waits delayBeforeResults scaled seconds. Saving and unlocking happen only
		/// when result is true.
		/// </summary>
		public IEnumerator LevelCompleted(bool result, string resultString = "", float delay = 0f)
		{
			// Set before the first yield. StartCoroutine runs up to that yield at once, so
			// GameMode sees the flag in the same frame.
			isLevelCompleted = true;
			if (delay > 0f)
			{
				yield return new WaitForSeconds(delayBeforeResults);
			}
			// Results are read after gameplay is frozen. The LevelResults state then keeps
			// timeScale at 0 through PreviewMode.
			Time.timeScale = 0f; //на время прервем игру чтобы не было видно скакания камеры
			LevelResults results = GetResults();
			if (result == true)
			{
				// Must run before UnlockNew, because the location unlock reads the star sum and
				// the last-level results that this call stores.
				SaveResults(results);
				UnlockNew(); //запускаем процедуру разблокировки нового уровня или локации
				GPGSController.s_Instance.UpdateAll(results); //обновляем достижения
			}
			//формируем окно с результатами уровня
			DialogLevelComplete dlg = GetGuiObject("LevelResults").GetComponent<DialogLevelComplete>();
			// The dialog gets a 1-based number: active level id 0 is shown as level 1.
			dlg.levelId = LevelController.s_Instance.GetActiveLevelId() + 1;
			dlg.result = result;
			dlg.resultString = resultString;
			dlg.levelResults = results;
			if (result == true)
			{
				dlg.isAllDestroyed = GPGSController.s_Instance.IsTargetsCompleted(results);
			}
			else
			{
				dlg.isAllDestroyed = false;
			}
			dlg.ShowResults();

			// Aims the preview camera at the scene before the state switch hides the game GUI and
			// shows "LevelResults".
			LevelPreviewCameraInit(); //инициализация панорамной камеры для уровня

			//окончание уровня 
			SwitchGameState(GameState.LevelResults, string.Empty, true);
		}

		//проверка, что координаты объекта ниже координат точки, которая определяет границы игрового поля
		public bool isOutOfScene(GameObject go)
		{
			// True if the object is below the point on either axis. Example: the point is at y -10
			// and the object at y -12, which gives true whatever z is.
			if (go.transform.position.z < SceneOutPoint.transform.position.z
				|| go.transform.position.y < SceneOutPoint.transform.position.y
			)
			{
				return true;
			}
			return false;
		}

		//проверка что координаты объекта не выходят за номинальные границы сцены. Установлены
		//в объекте SceneBounds
		public bool isOutOfBounds(GameObject go)
		{
			// With no known bounds, every position counts as inside.
			if (sceneRootBounds.size.magnitude > 0)
			{
				return !sceneRootBounds.Contains(go.transform.position);
			}
			else
			{
				return false;
			}
		}

		//обработка сброса панорамного просмотра
		public void SkipPreview()
		{
			// Ignored once the level is completed, so a skip during the results view does not
			// restart play.
			if (isLevelCompleted == false)
			{
				StartLevel();
			}
		}

		//режим панорамного просмотра
		private void PreviewMode(float timeScale = 0f)
		{
			//приостановим сцену чтобы не прыгала камера
			if (Time.timeScale != timeScale)
			{
				Time.timeScale = timeScale;
			}
			if (CameraController.s_Instance.GetActiveCamera() != CameraController.s_Instance.previewCamera)
			{
				CameraController.s_Instance.SwitchToPreviewCamera();
			}
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				DialogLevelPreview dialogLevelPreview = GameObject.FindObjectOfType<DialogLevelPreview>();
				if (dialogLevelPreview)
				{
					dialogLevelPreview.SkipPreview();
				}
				else
				{
					SkipPreview();
				}
			}
			if (GunController.s_Instance.gun.activeSelf == true)
			{
				GunController.s_Instance.gun.SetActive(false);
			}
		}

		//делаем границы сцены в качестве порога для замены камеры на обзорную
		private void InitSceneOutTrigger()
		{
			// Fixed downward offset of 5 units below the lowest reference height.
			float padding = 5.0f; // на что смещаемся вниз от базового положения
			if (sceneRootBounds.size.magnitude > 0)
			{
				// Uses the lower of the bounds bottom and the out point. Example: min y -3 and
				// point y 0 place the trigger at -8.
				SceneOutTrigger.transform.position = new Vector3(
					SceneOutTrigger.transform.position.x,
					Mathf.Min(sceneRootBounds.min.y, SceneOutPoint.transform.position.y) - padding, //смещаемся на размер прицела на камере
					SceneOutTrigger.transform.position.z
				);
			}
			else
			{
				SceneOutTrigger.transform.position = new Vector3(
					SceneOutTrigger.transform.position.x, 
					SceneOutPoint.transform.position.y - padding, //смещаемся на размер прицела на камере
					SceneOutTrigger.transform.position.z
				);
			}

		}

		//инициализация панорамной камеры
		private void LevelPreviewCameraInit()
		{
			//спозиции панорамной камеры ищем центр съемки для камеры с окном результатов
			Vector3 targetCenter = GetPreviewCenterPosition();

			//устанавливаем стартовую позицию камеры
			CameraController.s_Instance.ResetPreviewCameraPosition();

			// Fixed start position (0, 11, 35), rotated to face the scene centre.
			CameraController.s_Instance.SetPreviewCameraInitLocation(
				new Vector3(0, 11, 35),
				Quaternion.LookRotation(targetCenter - CameraController.s_Instance.previewCamera.transform.position)
			);

			//устанавливаем кэш для камеры
			CameraController.s_Instance.ResetPreviewCameraPosition();

			//параметры для панорамного контроллера
			InitPreviewCameraController(targetCenter, false, true, 15, 1);
		}

		//режим игры
		private void GameMode()
		{
			//проверяем что оружие показано на экране
			if (GunController.s_Instance.gun.activeSelf == false)
			{
				GunController.s_Instance.gun.SetActive(true);
			}

			//обработка кнопки возврата
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				Pause();
				return;
			}
			//проверка прохождения уровня
			else if (isSceneLoaded && isLevelCompleted == false && aim == 0)
			{
				// Falling or moving objects may still score, so the result is deferred until the
				// set is empty.
				if (activeObjects.Count > 0) //если есть еще неразрушенные объекты, то ждем
				{
					return;
				}
				//если установлен предел набора очков на уровне, то проверяем
				if (maxTotalScore > 0 && score < maxTotalScore)
				{
					// Example: a threshold of 500 and a score of 420 end the level as failed with
					// "Scored 420 from 500".
					StartCoroutine(LevelCompleted(false, Lang._("Not enough points. Scored {0} from {1}", GetScore(), maxTotalScore), delayBeforeResults));
				}
				else
				{
					StartCoroutine(LevelCompleted(true, Lang._("Score: {0}", GetScore()), delayBeforeResults));
				}
			}

			//таймер
			if (timer > 0)
			{
				// Clamped to exactly 0 so that the equality test below can detect time over.
				timer -= Time.deltaTime;
				if (timer <= 0)
				{
					timer = 0;
				}
			}
			if (isLevelCompleted == false)
			{
				// Uses scaled deltaTime, so time spent paused at timeScale 0 adds nothing.
				resultTimer += Time.deltaTime;
			}

			//если закончились лимиты
			if (isSceneLoaded && isLevelCompleted == false)
			{
				//закончилось время
				if (timer == 0 && maxTime > 0)
				{
					// Time over reports without the results delay.
					StartCoroutine(LevelCompleted(false, Lang._("Time over"), 0f));
				}
				//закончились патроны
				if (maxBullets > 0 && bulletsCounter == 0) //закончились патроны
				{
					// Unity's destroyed-object check makes this true both when no bullet was fired
					// and when the last one has been destroyed.
					if (!lastBullet) //последняя летящая пуля завершена
					{
						if (activeObjects.Count > 0) //если есть еще неразрушенные объекты, то ждем
						{
							return;
						}
						// Like the success path, it waits for active objects first, so late hits
						// still count.
						StartCoroutine(LevelCompleted(false, Lang._("Bullets over"), delayBeforeResults));
					}
				}
			}
		}

		private void PauseMode()
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				Resume();
			}
		}

		private void IntroMode()
		{
			//пропуск заставки по клавише возврата
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				ShowMenu();
			}
		}

		/// <summary>
		/// Runs the action when Escape is pressed this frame. Update uses it for back navigation in
		/// the menus.
		/// </summary>
		private void BackKey(Action action)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
				action();
		}

		public GameState GetGameState()
		{
			return gameState;
		}

		/// <summary>
		/// Setting the current state again does nothing, so the banner is not toggled again. Game,
		/// Preview, LocationOver, GameOver, Intro and Quit hide the banner; every other state, such
		/// as Pause, Menu or LevelResults, shows it.
		/// </summary>
		public void SwitchGameStateOnly(GameState newGameState)
		{
			if (newGameState == gameState)
			{
				return;
			}
			gameState = newGameState;
			if (AdsController.s_InstanceExists)
			{
				switch (newGameState)
				{
					//эти режимы не показывают банер
					case GameState.Game:
					case GameState.Preview:
					case GameState.LocationOver:
					case GameState.GameOver:
					case GameState.Intro:
					case GameState.Quit:
						AdsController.s_Instance.HideBanner();
						break;
					default:
						AdsController.s_Instance.ShowBanner();
						break;
				}
			}
		}

		/// <summary>
		/// The screen shown is the guiRoot child named after the enum value, for example "Pause",
		/// unless guiName is given. The GUI is switched even if the state did not change.
		/// </summary>
		public void SwitchGameState(GameState newGameState, string guiName = "", bool deactivateOther = true)
		{
			SwitchGameStateOnly(newGameState);
			if (string.IsNullOrEmpty(guiName))
			{
				SwitchGui(newGameState.ToString(), deactivateOther);
			}
			else
			{
				SwitchGui(guiName, deactivateOther);
			}
		}

		private void Update()
		{
			// None starts the intro. The preview-style states also freeze or unfreeze time, and
			// the menu states map Escape to the parent screen.
			switch (gameState)
			{
				case GameState.None:
					ShowIntro();
					break;
				case GameState.Preview:
					PreviewMode();
					break;
				case GameState.Game:
					GameMode();
					break;
				case GameState.Pause:
					PauseMode();
					break;
				case GameState.Menu:
					// In the main menu, Escape opens the exit dialog on top of the menu instead of
					// quitting directly.
					BackKey(() => { ShowExit(); });
					break;
				case GameState.Locations:
					BackKey(() => { SwitchGameState(GameState.Menu); });
					break;
				case GameState.Levels:
					BackKey(() => { SwitchGameState(GameState.Locations); });
					break;
				case GameState.LevelResults:
					PreviewMode();
					break;
				case GameState.LocationOver:
					PreviewMode(1);
					break;
				case GameState.GameOver:
					PreviewMode(1);
					break;
				case GameState.Intro:
					IntroMode();
					break;
			}
		}

		private void CanQuit()
		{
			canQuit = true;
		}

		/// <summary>
		/// Polls every frame until the interstitial callback sets canQuit, then waits in realtime
		/// because timeScale may be 0.
		/// </summary>
		public IEnumerator QuitWithAdsProcedure()
		{
			AdsController.s_Instance.ShowFullScreen(AdsType.Interstitial, false, CanQuit);
			while (canQuit == false) yield return false;
			yield return new WaitForSecondsRealtime(delayBeforeQuit);
			Application.Quit();
			Debug.Log("Quit");
		}

		private IEnumerator QuitWithRateProcedure()
		{
			// The rate dialog is shown as an overlay without hiding other screens. Its callback
			// releases the wait.
			DialogRate dlg = GetGuiObject("DialogRate").GetComponent<DialogRate>();
			dlg.Init(CanQuit);
			SwitchGui("DialogRate", false);
			while (canQuit == false) yield return false;
			yield return new WaitForSecondsRealtime(delayBeforeQuit);
			Application.Quit();
			Debug.Log("Quit");
		}

		public void Quit()
		{
			SoundController.PauseAllSounds();
			SwitchGameState(GameState.Quit, string.Empty, true);
			// Cleared before either procedure starts so that an earlier true does not skip the
			// wait. The rate path is taken when the stored next-rate date is today or earlier.
			canQuit = false;
			DateTime nextRateDate = GameSettingsController.s_Instance.GetNextRateDate();
			if (nextRateDate <= DateTime.Now.Date)
			{
				StartCoroutine(QuitWithRateProcedure());
			} 
			else
			{
				StartCoroutine(QuitWithAdsProcedure());
			}
		}

		public void Pause()
		{
			// Freezes gameplay and sounds, clears gun input and zooms out before the Pause screen
			// appears.
			Time.timeScale = 0f;
			SoundController.PauseAllSounds();
			GunController.s_Instance.ButtonStatusReset();
			if (CameraController.s_Instance.isZoomCamera())
			{
				CameraController.s_Instance.ZoomGunCameraOut();
			}
			SwitchGameState(GameState.Pause, string.Empty, true);
		}

		public void Resume()
		{
			// Restores normal time before returning to Game, which reactivates the gun in
			// GameMode.
			Time.timeScale = 1f;
			SoundController.UnPauseAllSounds();
			SwitchGameState(GameState.Game, string.Empty, true);
		}

		/// <summary>
		/// Shows every direct child whose name matches. With deactivateOther, all others are
		/// hidden, and with no match all of them are hidden.
		/// </summary>
		private void SwitchGui(string name, bool deactivateOther = true)
		{
			for (int i = 0; i < guiRoot.transform.childCount; i++)
			{
				Transform t = guiRoot.transform.GetChild(i);
				if (t.name == name)
				{
					t.gameObject.SetActive(true);
				} 
				else
				{
					if (deactivateOther == true)
					{
						t.gameObject.SetActive(false);
					}
				}
			}
		}

		/// <summary>
		/// Returns the first direct child with this name, or null. Callers use GetComponent on the
		/// result directly.
		/// </summary>
		public GameObject GetGuiObject(string name)
		{
			for (int i = 0; i < guiRoot.transform.childCount; i++)
			{
				Transform t = guiRoot.transform.GetChild(i);
				if (t.name == name)
				{
					return t.gameObject;
				}
			}
			return null;
		}

		private void ResetGameGUI()
		{
			// Each limit panel is shown only when its limit is set.
			uiBulletCounter.SetActive(maxBullets > 0);
			uiTimer.SetActive(maxTime > 0);
			uiLimitScore.SetActive(maxTotalScore > 0);
			// Example: with no threshold and a total of 1200, the progress bar fills at 1200
			// points.
			sliderScoreProgress.maxValue = maxTotalScore > 0 ? maxTotalScore : GetTotalScore();
			sliderReloadProgress.maxValue = GunController.s_Instance.reloadTime;
			textTime.color = colorTime;
			textLimitScore.color = colorScoreCompleted;
			RefreshScorePanel();
		}

		/// <summary>
		/// Parses the label's current text as a number, so each label passed here must already hold
		/// numeric text.
		/// </summary>
		private bool isGUIValueChanged(Text elem, float newVal)
		{
			if (float.Parse(elem.text) == newVal)
			{
				return false;
			}
			else
			{
				return true;
			}
		}
		/// <summary>
		/// Unity can call OnGUI several times per frame. Labels are rewritten only on change, so
		/// each shake plays once per change.
		/// </summary>
		private void OnGUI()
		{
			//отображение элементов GUI на экране представлено в режиме игры

			//очки и счетчики
			float val = GetAims();
			if (isGUIValueChanged(textAimCounter, val))
			{
				textAimCounter.text = val.ToString();
				CanvasAnimator.AnimateText(textAimCounter, AnimationType.Shake);
			}
			if (maxBullets > 0)
			{
				val = bulletsCounter >= 0 ? bulletsCounter : 0;
				if (isGUIValueChanged(textBulletCounter, val))
				{
					textBulletCounter.text = val.ToString();
					CanvasAnimator.AnimateText(textBulletCounter, AnimationType.Shake);
				}
			}
			if (maxTime > 0)
			{
				textTime.text = GetTimerString(timer);
				// Critical once under 10% remains. Example: a 60 s limit turns red below 6 s.
				if (timer / maxTime < 0.1 && isCriticalTime == false)
				{
					isCriticalTime = true;
					textTime.color = colorCriticalTime;
					CanvasAnimator.AnimateText(textTime, AnimationType.Shake);
				}
			}
			val = GetScore();
			// IsInvoking stops hits in quick succession from stacking refreshes. One delayed
			// refresh shows the latest score.
			if (isGUIValueChanged(textScore, val) && IsInvoking("RefreshScorePanel") == false)
			{
				Invoke("RefreshScorePanel", scoreHitDuration);
			}
			val = GetCombo();
			if (isGUIValueChanged(textCombo, val))
			{
				textCombo.text = val.ToString();
				CanvasAnimator.AnimateText(textCombo, AnimationType.Shake);
			}
			if (GunController.s_Instance.GetReloadTime() > 0)
			{
				sliderReloadProgress.value = GunController.s_Instance.GetReloadTime();
				uiReloadProgress.SetActive(true);
			}
			else
			{
				uiReloadProgress.SetActive(false);
			}
			//отображаем дополнительную информацию
			if (GetGameState() == GameState.Game && showAdditionalInfo)
			{
				GUIStyle guiStyle = new GUIStyle();
				guiStyle.normal.textColor = Color.black;
				GUI.Label(new Rect(10, Screen.height / 2, Screen.width / 4, 20), "Угол (вертикальный): " + Math.Round(GunController.s_Instance.GetAngleV()), guiStyle);
				GUI.Label(new Rect(10, Screen.height / 2 + 20, Screen.width / 4, 20), "Угол (горизонтальный)  : " + Math.Round(GunController.s_Instance.GetAngleH()), guiStyle);
			}
		}

		private void RefreshScorePanel()
		{
			float val = GetScore();
			textScore.text = val.ToString();
			CanvasAnimator.AnimateText(textScore, AnimationType.Shake);
			if (maxTotalScore > 0)
			{
				textLimitScore.text = maxTotalScore.ToString();
				// The threshold label changes colour once, when the score first reaches it.
				if (score >= maxTotalScore && isLimitScoreCompleted == false)
				{
					isLimitScoreCompleted = true;
					textLimitScore.color = colorLimitScoreCompleted;
					CanvasAnimator.AnimateText(textLimitScore, AnimationType.Shake);
				}
			}
			sliderScoreProgress.value = score;
		}

		//удаляем все эффекты в UIGui
		public void ResetGuiEffects()
		{
			// Walks backwards because DestroyImmediate removes the child at once and shifts later
			// indices.
			for (int i = guiEffects.transform.childCount - 1; i >= 0; i--)
			{
				DestroyImmediate(guiEffects.transform.GetChild(i).gameObject);
			}
		}

		//сбрасываем результат уровня
		public void ResetResults()
		{
			//стартовые значения для результатов
			resultBegAims = aim;
			// Baselines for GetResults. They are taken after OnSceneChanged counted the scene, so
			// they hold the level's starting counts.
			resultBegTargets = target;
			resultBullets = 0;
			resultTimer = 0;
		}

		//сбрасываем все объекты GameController
		public void ResetAll()
		{
			ResetScore();
			ResetCombo();
			ResetLimits();
			ResetGuiEffects();
			ResetResults();
			LevelPreviewCameraInit(); //инициализация панорамной камеры для уровня
			//заново устанавливаем оружие
			GunController.s_Instance.ButtonStatusReset();
			GunController.s_Instance.Reset();
			CameraController.s_Instance.SwitchToGunCamera();
			lastBullet = null;
			isLimitScoreCompleted = false;
			isCriticalTime = false;

			//сбрасываем все ссылки на активные объекты
			activeObjects.Clear();

			//устанавливаем нормальное время
			Time.timeScale = 1f;
		}

		//сбрасываем набранные очки
		public void ResetScore()
		{
			score = 0;
		}

		//добавляем очки
		public void AddScore(int val, GameObject go)
		{
			if (val == 0)
			{
				return;
			}
			int newScore = combo * val;
			score += newScore;

			//помигаем графикой
			if (scoreHitPrefab)
			{
				GameObject newHit = Instantiate(scoreHitPrefab);
				newHit.transform.SetParent(guiEffects.transform);
				ScoreHitVisualizer scoreHit = newHit.GetComponent<ScoreHitVisualizer>();
				scoreHit.duration = scoreHitDuration;
				scoreHit.SetScore(newScore);
				scoreHit.Move(go, textScore.gameObject);
			}
		}

		//получаем текущий набранный результат
		public int GetScore()
		{
			return score;
		}

		//получаем общее количество возможных очков
		public int GetTotalScore()
		{
			return totalScore;
		}

		//получаем процент набранных очков от возможных
		public int GetScoreProgress()
		{
			// Truncates to a whole percent. Example: 450 of 1200 gives 37.
			return (int)((float)GetScore() / GetTotalScore() * 100);
		}

		//определяем количество набранных звездочек
		public int GetStarsNumber()
		{
			int stars = 0;
			if (starsForScene > 0)
			{
				stars = (int)(GetScoreProgress() / (100 / (float)starsForScene));
				if (stars > starsForScene)
				{
					stars = starsForScene;
				}
			}
			if (oneStarGaranted && stars == 0)
			{
				stars = 1;
			}
			return stars;
		}

		//сбрасываем методанные накапливаемого очка
		public void ResetCombo()
		{
			combo = 1;
		}

		//увеличиваем множитель комбо
		public void AddCombo(int val)
		{
			// Negative values may lower the multiplier, but never below 1.
			combo += val;
			if (combo < 1)
			{
				combo = 1;
			}
		}

		//получаем текущий множитель комбо
		public int GetCombo()
		{
			return combo;
		}

		//уменьшаем количество целей
		public void RemoveAim()
		{
			aim--;
		}

		//получаем текущее количество целей
		public int GetAims()
		{
			return aim;
		}

		//добавляем цель
		public void AddAim()
		{
			aim++;
		}

		//сбрасываем все ограничения для игры
		public void ResetLimits()
		{
			//лимиты уровня
			if (SceneSettings.s_InstanceExists)
			{
				maxTime = SceneSettings.s_Instance.maxTime;
				maxBullets = SceneSettings.s_Instance.maxBullets;
				if (SceneSettings.s_Instance.maxTotalScore > 0)
				{
					maxTotalScore = SceneSettings.s_Instance.maxTotalScore;
				}
				else if (SceneSettings.s_Instance.maxTotalScoreInPercents > 0)
				{
					// Percentage threshold of the level total. Example: a total of 1200 at 75
					// gives 900.
					maxTotalScore = Mathf.RoundToInt(totalScore * SceneSettings.s_Instance.maxTotalScoreInPercents / 100);
				}
				else
				{
					maxTotalScore = 0;
				}
			}
			else
			{
				maxTime = 0;
				maxBullets = 0;
				maxTotalScore = 0;
			}
			// The counters restart from the limits. A limit of 0 leaves its counter at 0, which
			// the checks ignore because they also require a limit above 0.
			timer = maxTime;
			bulletsCounter = maxBullets;
		}

		public bool isLimitsOver()
		{
			// True when a time or bullet limit is set and its counter has reached exactly zero.
			if ((timer == 0 && maxTime > 0) ||
				(bulletsCounter == 0 && maxBullets > 0)
				)
				{
				return true;
			}
			return false;
		}

		//метод для отображения таймера на интерфейсе
		public string GetTimerString(float time)
		{
			// Example: 125.7 s gives 2 minutes and 125 - 120 = 5 seconds, which is shown as
			// "02:05".
			float minutes = Mathf.Floor(time / 60);
			float seconds = Mathf.Floor(time) - minutes * 60;
			return string.Format("{0:00}:{1:00}", minutes, seconds);
		}

		//запускаем следующий уровень
		public void NextLevel()
		{
			//если показываем, что игра закончилась
			if (isShowGameCompleted)
			{
				//отправляем событие в аналитику
				AnalyticsController.s_Instance.AnalyticsEvent(AnalyticsEventType.GameCompleted, "Game over");
				DialogGameOver dlg = GetGuiObject("GameOver").GetComponent<DialogGameOver>();
				dlg.ShowResults();
				SceneManager.LoadSceneAsync(sceneCongratulationName);
				SwitchGameState(GameState.Load, string.Empty, true);
			}
			//если показываем, что локация закончилась
			else if (isShowLocationCompleted)
			{
				//отправляем событие в аналитику
				AnalyticsController.s_Instance.AnalyticsEvent(AnalyticsEventType.LocationCompleted, LevelController.s_Instance.GetActiveLocation().title);
				DialogLocationOver dlg = GetGuiObject("LocationOver").GetComponent<DialogLocationOver>();
				// The dialog names the location that follows the active one.
				dlg.ShowResults(LevelController.s_Instance.GetLocation(LevelController.s_Instance.GetActiveLocationId() + 1).title);
				SceneManager.LoadSceneAsync(sceneCongratulationName);
				SwitchGameState(GameState.Load, string.Empty, true);
			} 
			//если не последний уровень
			else if (!LevelController.s_Instance.isLastLevel())
			{
				// Cleared so that no completion checks run until the new scene's OnSceneChanged.
				isSceneLoaded = false;
				SwitchGameState(GameState.Load, string.Empty, true);
				LevelController.s_Instance.GoToNextLevel();
			}
			//если последний уровень
			else
			{
				SwitchGameState(GameState.Levels, string.Empty, true);
				int locationStars = GameResultsController.s_Instance.GetLocationSumResults(LevelController.s_Instance.GetActiveLocationId()).stars;
				int locationStarsToComplete = LevelController.s_Instance.GetActiveLocation().starsToComplete;
				// On the last level without enough location stars, the level list opens with a
				// warning.
				if (locationStars < locationStarsToComplete)
				{
					DialogMessageBox messageBox = GetGuiObject("DialogMessageBox").GetComponent<DialogMessageBox>();
					messageBox.Show(
						Lang._("Attention!"),
						Lang._("There are not enough stars to win"),
						"\uf05a",
						300,
						200,
						new Color(214.0f / 255.0f, 151.0f / 255.0f, 38.0f / 255.0f),
						true
					);
				}
			}
			//увеличиваем счетчик игры
			AdsController.s_Instance.LevelCounterInc();
			//показываем полноэкранную рекламу
			AdsController.s_Instance.ShowFullScreen(AdsType.Interstitial, true);

		}

		//рестартуем текущий уровень
		public void RestartLevel()
		{
			//обработка нажатия по кнопке при условии что уровень завершен
			if (gameState == GameState.Game && isLevelCompleted == true)
			{
				return;
			}

			//сбрасываем текущий уровень
			isSceneLoaded = false;

			SwitchGameState(GameState.Load, string.Empty, true);
			LevelController.s_Instance.RestartLevel();

		}

		//запускаем уровень по идентификатору
		public void LoadLevelById(int levelId)
		{
			isSceneLoaded = false;
			SwitchGameState(GameState.Load, string.Empty, true);
			LevelController.s_Instance.GoToLevel(levelId);
		}

		//скипаем панорамную заставку
		public void StartLevel()
		{
			//инициируем обращение к камере для начала обработки уровня
			CameraController.s_Instance.SwitchToGunCamera();
			Time.timeScale = 1f;
			SwitchGameState(GameState.Game, string.Empty, true);
		}

		//отображаем GUI для выбора локаций
		public void ShowLocations()
		{
			SwitchGameState(GameState.Locations, string.Empty, true);
			SoundController.s_Instance.PlayMenuMusic();
		}

		//показываем меню выбора уровней
		public void ShowLevels(int LocationId)
		{
			// A negative id keeps the current location. If switching fails, the GameOver screen is
			// shown instead of the list.
			if (LocationId >= 0)
			{
				if (!LevelController.s_Instance.GoToLocation(LocationId)) //не вышло перейти к новой локации
				{
					SwitchGameState(GameState.GameOver, string.Empty, true);
					return;
				}
			}
			SwitchGameState(GameState.Levels, string.Empty, true);
			//включаем музыку меню
			SoundController.s_Instance.PlayMenuMusic();
		}

		//показываем главное меню
		public void ShowMenu()
		{
			SwitchGameState(GameState.Menu, string.Empty, true);
			SoundController.s_Instance.PlayMenuMusic();
		}

		//показываем диалог настроек
		public void ShowSettings()
		{
			SwitchGui("DialogSettings", false);
		}

		//показываем диалог с информацией
		public void ShowInfo()
		{
			SwitchGui("DialogInfo", false);
		}

		//показываем диалог Google Play
		public void ShowGooglePlay()
		{
			SwitchGui("DialogGooglePlay", false);
		}

		//показываем диалог выхода
		public void ShowExit()
		{
			SwitchGui("DialogExit", false);
		}

		//запускаем анимацию с панорамным видом
		public void ShowIntro()
		{
			SwitchGameState(GameState.Intro, string.Empty, true);
			SoundController.s_Instance.PlayIntroMusic();
		}

		/// <summary>
		/// The camera follows the bullet. The counter decrements with no floor, and resultBullets
		/// counts every shot for the results.
		/// </summary>
		public void OnFire(GameObject bullet)
		{
			CameraController.s_Instance.SwitchToBulletCamera(bullet);
			lastBullet = bullet;
			bulletsCounter--;
			resultBullets++;
		}

		/// <summary>
		/// Only the most recent bullet ends the combo, so the multiplier builds up over hits made
		/// while that bullet is in flight.
		/// </summary>
		public void OnDeactivateBullet(GameObject bullet)
		{
			//деактивировали последнюю летящую пулю
			if (lastBullet == bullet)
			{
				lastBullet = null;
				CameraController.s_Instance.SwitchToGunCamera();
				ResetCombo();
			}
		}

		private void SetSkyBox()
		{
			Location location = LevelController.s_Instance.GetActiveLocation();
			CameraController.s_Instance.SetSkyboxForAll(location.skyboxMaterial);
		}

		//вызывается при каждой смене уровня
		public void OnSceneChanged(Scene oldScene, Scene newScene)
		{
			//если SceneSettings существует, то загружена очередная игровая сцена
			if (SceneSettings.s_Instance)
			{
				//устанавлием панораму для уровня
				SetSkyBox();

				//инициализация ключевых параметров уровня
				aim = GetAimsFromScene();
				target = GetTargetsFromScene();
				if (SceneSettings.s_Instance.sceneTotalScore > 0)
				{
					totalScore = SceneSettings.s_Instance.sceneTotalScore;
				}
				else
				{
					totalScore = GetTotalScoreFromScene();
				}
				//ищем корнвей объект сцены, по которому определяем границы 
				sceneRoot = GameObject.Find ("scene");
				// Cleared so that a level without a "scene" object does not reuse the previous
				// level's bounds.
				sceneRootBounds = new Bounds();
				if (sceneRoot)
				{
					sceneRootBounds = BralaDorUtils.GetBoundsWithChildrenByRenderer(sceneRoot.transform);
					//добавляем к пределам те точки, которые определены как координаты
					sceneRootBounds.Encapsulate(BralaDorUtils.GetBoundsWithChildrenByPosition(sceneRoot.transform));
					// Expand grows the size, so 5 on x and z adds 2.5 on each side, with no
					// vertical margin.
					sceneRootBounds.Expand(new Vector3(5.0f, 0.0f, 5.0f));
				}

				//сбрасываем кэшируемые параметры
				ResetAll();

				//настраиваем таймер
				isSceneLoaded = true;
				// Completion checks are enabled only after the reset, so stale counters are never
				// tested.
				isLevelCompleted = false;

				//выбираем музыку
				SoundController.s_Instance.PlayRandomMusic();

				//переключаем на панно
				if (debugMode)
				{
					SwitchGameState(GameState.Game, string.Empty, true);
				}
				else
				{
					SwitchGameState(GameState.Preview, string.Empty, true);
				}
				//активируем перевод
				Lang.s_Instance.TranslateTextFields();

				//обновляем интерфейс в соответствии с новыми данными
				ResetGameGUI();

				//координаты для срабатывания триггера пролета
				InitSceneOutTrigger();
			}
			//экран поздравлений
			else if (newScene.name.Equals(sceneCongratulationName)) 
			{
				//устанавливаем позицию для окончания сцены поздравлений
				CameraController.s_Instance.SetPreviewCameraInitLocation(new Vector3(0, 30, 90), Quaternion.Euler(15.5f, -180, 0f));
				CameraController.s_Instance.ResetPreviewCameraPosition();
				SoundController.s_Instance.PlayCongratulationMusic();

				//включаем флаг
				if (isShowGameCompleted)
				{
					// The game-completed path clears both flags. The location path activates the
					// preview controller, while the game-over path leaves it inactive.
					isShowGameCompleted = false;
					isShowLocationCompleted = false;
					InitPreviewCameraController(GetPreviewCenterPosition(), false, true, 50, 1);
					SwitchGameState(GameState.GameOver, string.Empty, true);
				}
				else
				{
					isShowLocationCompleted = false;
					InitPreviewCameraController(GetPreviewCenterPosition(), true, true, 50, 1);
					SwitchGameState(GameState.LocationOver, string.Empty, true);
				}
			}
			Debug.Log("loaded " + newScene.name);
		}

		//определяем текущек результаты выполнения уровня
		private LevelResults GetResults()
		{
			// Counts hit are the baselines minus what remains in the scene. Example: 8 aims at
			// start with 3 left gives 5.
			return new LevelResults
			{
				score = score,
				stars = GetStarsNumber(),
				time = Mathf.RoundToInt(resultTimer),
				bullets = resultBullets,
				targets = resultBegTargets - GetTargetsFromScene(),
				aims = resultBegAims - GetAimsFromScene(),
				totalScore = totalScore,
				totalStars = GameController.s_Instance.starsForScene,
				totalTime = Mathf.RoundToInt(maxTime),
				totalBullets = maxBullets,
				totalTargets = resultBegTargets,
				totalAims = resultBegAims
			};
		}

		//сохраняем результаты уровня
		private void SaveResults(LevelResults curResults)
		{
			// Merges with the stored record, keeping the higher score, stars and aims and the
			// lower time and bullets. Targets are raised only when the current run completes the
			// stars. A stored 0 time or bullet count is treated as empty and replaced, as in the
			// placeholders from UnlockNew.
			int loc = LevelController.s_Instance.GetActiveLocationId();
			int level = LevelController.s_Instance.GetActiveLevelId();
			LevelResults lastResults = GameResultsController.s_Instance.GetLevelResults(loc, level);

			if (lastResults != null)
			{
				lastResults.score = (lastResults.score < curResults.score) ? curResults.score : lastResults.score;
				lastResults.stars = (lastResults.stars < curResults.stars) ? curResults.stars : lastResults.stars;
				if (lastResults.time > 0)
				{
					lastResults.time = (lastResults.time > curResults.time) ? curResults.time : lastResults.time;
				}
				else
				{
					lastResults.time = curResults.time;
				}
				if (lastResults.bullets > 0)
				{
					lastResults.bullets = (lastResults.bullets > curResults.bullets) ? curResults.bullets : lastResults.bullets;
				}
				else
				{
					lastResults.bullets = curResults.bullets;
				}
				if (GPGSController.s_Instance.IsStarsCompleted(curResults))
				{
					lastResults.targets = (lastResults.targets < curResults.targets) ? curResults.targets : lastResults.targets;
				}
				lastResults.aims = (lastResults.aims < curResults.aims) ? curResults.aims : lastResults.aims;
			} 
			//загружаем как есть
			else
			{
				lastResults = new LevelResults();
				lastResults.score = curResults.score;
				lastResults.stars = curResults.stars;
				lastResults.time = curResults.time;
				lastResults.bullets = curResults.bullets;
				lastResults.targets = curResults.targets;
				lastResults.aims = curResults.aims;
			}
			// The totals always take the current level's values, even when the merge kept older
			// results.
			lastResults.totalScore = curResults.totalScore;
			lastResults.totalStars = curResults.totalStars;
			lastResults.totalTime = curResults.totalTime;
			lastResults.totalBullets = curResults.totalBullets;
			lastResults.totalTargets = curResults.totalTargets;
			lastResults.totalAims = curResults.totalAims;

			GameResultsController.s_Instance.AddLevelResults(loc, level, lastResults, true);
			Debug.Log("current:" + curResults);
			Debug.Log("saved:" + lastResults);
		}

		//открываем новый уровень или локацию (если текущий уровень пройден успешно)
		private void UnlockNew()
		{
			// A stored empty result marks the next level as unlocked. An existing record is never
			// overwritten.
			if (!LevelController.s_Instance.isLastLevel())
			{
				//отмечаем следующий уровень как дступный для игры
				int locId = LevelController.s_Instance.GetActiveLocationId();
				int nextLevel = LevelController.s_Instance.GetActiveLevelId() + 1;
				//не обновляем если уже был открыт с прежних игр
				if (GameResultsController.s_Instance.GetLevelResults(locId, nextLevel) == null)
				{
					GameResultsController.s_Instance.AddLevelResults(locId, nextLevel, new LevelResults(), true);
				}
			}
			int locationStars = GameResultsController.s_Instance.GetLocationSumResults(LevelController.s_Instance.GetActiveLocationId()).stars;
			int locationStarsToComplete = LevelController.s_Instance.GetActiveLocation().starsToComplete;
			int activeLocationId = LevelController.s_Instance.GetActiveLocationId();
			int lastLevelId = LevelController.s_Instance.GetActiveLocationLevelCount() - 1;
			// A new location opens when the star sum meets the requirement and the last level has
			// a stored score above 0. Example: a required 20 stars with 21 earned and the last
			// level played qualifies.
			if (locationStars >= locationStarsToComplete &&
				GameResultsController.s_Instance.GetLevelResults(activeLocationId, lastLevelId) != null &&
				GameResultsController.s_Instance.GetLevelResults(activeLocationId, lastLevelId).score > 0
				)
			{
				//отмечаем, что новая локация открылась
				int newLocId = LevelController.s_Instance.GetActiveLocationId() + 1;
				int nextLevelNewLoc = 0;
				//если это последняя локация, то даем знать что игра закончена
				if (LevelController.s_Instance.isLastLocation() && GameResultsController.s_Instance.GetLevelResults(newLocId, nextLevelNewLoc) == null)
				{
					// On the last location the slot for the next id is still empty the first time,
					// so the game is flagged as completed.
					isShowGameCompleted = true;
				}
				//не обновляем если уже был открыт с прежних игр
				if (GameResultsController.s_Instance.GetLevelResults(newLocId, nextLevelNewLoc) == null)
				{
					GameResultsController.s_Instance.AddLevelResults(newLocId, nextLevelNewLoc, new LevelResults(), true);
					// The location flag is set only when the slot is newly created, so replays do
					// not show the congratulation again.
					isShowLocationCompleted = true;
				}
			}
		}

		//определяем центральную точку сцены для панорамной камеры
		private Vector3 GetPreviewCenterPosition()
		{
			Vector3 targetCenter;
			if (sceneRoot)
			{
				Bounds newBounds = BralaDorUtils.GetBoundsWithChildrenByRenderer(sceneRoot.transform);
				//центр чтобы камера была направлена
				if (newBounds.size.magnitude > 0)
				{
					targetCenter = newBounds.center;
				}
				//аварийный вариант - центр является нулевым размером объекта
				else
				{
					targetCenter = sceneRoot.transform.position;
				}
			}
			else
			{
				targetCenter = Vector3.zero;
			}
			return targetCenter;
		}

		/// <summary>
		/// The orbit radius is centred on the rounded current distance. Example: a distance of 40.4
		/// with deltas 15 and 1 gives minR 25 and maxR 41.
		/// </summary>
		private void InitPreviewCameraController(Vector3 centerPosition, bool active, bool playing, float minDeltaR, float maxDeltaR)
		{
			PreviewController pc = CameraController.s_Instance.previewCamera.GetComponent<PreviewController>();
			pc.centerPoint = centerPosition;
			float mag = Mathf.RoundToInt((CameraController.s_Instance.previewCamera.transform.position - centerPosition).magnitude);

			pc.maxR = mag + maxDeltaR;
			pc.minR = mag - minDeltaR;
			pc.SetPlaying(playing);
			pc.SetActive(active);
		}

		/// <summary>
		/// Draws the expanded play bounds and the raw renderer bounds, so the 2.5-unit margin is
		/// visible in the editor.
		/// </summary>
		void OnDrawGizmos()
		{
			if (sceneRoot)
			{
				if (sceneRootBounds.size.magnitude > 0)
				{
					Gizmos.DrawWireCube(sceneRootBounds.center, sceneRootBounds.size);

					Bounds bounds = BralaDorUtils.GetBoundsWithChildrenByRenderer(sceneRoot.transform);
					Gizmos.DrawWireCube(bounds.center, bounds.size);
				}
			}
		}
	}
}
