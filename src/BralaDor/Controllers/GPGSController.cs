/*
 * Bridges level results to Google Play Games achievements and leaderboards through Unity's Social
 * API. Start activates the Play Games platform; Update then authenticates on its first frame and,
 * when a retry interval is set, retries after failures while outside active gameplay. The `status`
 * field is shared by Connect, the Connected callback and Update, and the OnConnected event reports
 * each authentication result. After a level, UpdateAll turns the level's results, the location
 * totals and the game totals into achievement unlocks and leaderboard scores, all silently skipped
 * when the user is not signed in.
 */
using BralaDor.Entity;
using BralaDor.Utils;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace BralaDor.Controllers
{
    public class GPGSController : Singleton<GPGSController>
    {
        public delegate void OnConnectedEvent(bool result);
        /// <summary>
        /// Raised after every authentication attempt, once `status` has been updated, so handlers
        /// calling isConnected see the new state.
        /// </summary>
        public static event OnConnectedEvent OnConnected;

        /// <summary>
        /// One row per location id and three tiers per row; UpdateAll indexes it as [locationId,
        /// tier], so location ids must be 0–7.
        /// </summary>
        string[,] locationAchievements =
        {
            { "LOCATION_ACHIEVEMENT_ID_0_0", "LOCATION_ACHIEVEMENT_ID_0_1", "LOCATION_ACHIEVEMENT_ID_0_2" },
            { "LOCATION_ACHIEVEMENT_ID_1_0", "LOCATION_ACHIEVEMENT_ID_1_1", "LOCATION_ACHIEVEMENT_ID_1_2" },
            { "LOCATION_ACHIEVEMENT_ID_2_0", "LOCATION_ACHIEVEMENT_ID_2_1", "LOCATION_ACHIEVEMENT_ID_2_2" },
            { "LOCATION_ACHIEVEMENT_ID_3_0", "LOCATION_ACHIEVEMENT_ID_3_1", "LOCATION_ACHIEVEMENT_ID_3_2" },
            { "LOCATION_ACHIEVEMENT_ID_4_0", "LOCATION_ACHIEVEMENT_ID_4_1", "LOCATION_ACHIEVEMENT_ID_4_2" },
            { "LOCATION_ACHIEVEMENT_ID_5_0", "LOCATION_ACHIEVEMENT_ID_5_1", "LOCATION_ACHIEVEMENT_ID_5_2" },
            { "LOCATION_ACHIEVEMENT_ID_6_0", "LOCATION_ACHIEVEMENT_ID_6_1", "LOCATION_ACHIEVEMENT_ID_6_2" },
            { "LOCATION_ACHIEVEMENT_ID_7_0", "LOCATION_ACHIEVEMENT_ID_7_1", "LOCATION_ACHIEVEMENT_ID_7_2" }
        };

        string[] levelAchievements =
        {
            "LEVEL_ACHIEVEMENT_ID_0", // Решить уровень на бронзу
            "LEVEL_ACHIEVEMENT_ID_1", // Решить уровень на серебро
            "LEVEL_ACHIEVEMENT_ID_2"  // Решить уровень на золото
        };

        string[] sniperAchievements =
        {
            "SNIPER_ACHIEVEMENT_ID_0", // Решить уровень на ≤3 выстрелов на серебро
            "SNIPER_ACHIEVEMENT_ID_1", // Решить уровень на ≤2 выстрелов на серебро
            "SNIPER_ACHIEVEMENT_ID_2"  // Решить уровень на ≤1 выстрелов на серебро
        };

        string[] nimbleAchievements =
        {
            "NIMBLE_ACHIEVEMENT_ID_0", // Решить уровень на ≤25% от общего времени на серебро
            "NIMBLE_ACHIEVEMENT_ID_1", // Решить уровень на ≤15% от общего времени на серебро
            "NIMBLE_ACHIEVEMENT_ID_2"  // Решить уровень на ≤10% от общего времени на серебро
        };

        string[] scoreAchievements =
        {
            "SCORE_ACHIEVEMENT_ID_0", // Набрать X очков для звания «Новичок»
            "SCORE_ACHIEVEMENT_ID_1", // Набрать X очков для звания «Любитель»
            "SCORE_ACHIEVEMENT_ID_2", // Набрать X очков для звания «Продвинутый»
            "SCORE_ACHIEVEMENT_ID_3", // Набрать X очков для звания «Профессионал»
            "SCORE_ACHIEVEMENT_ID_4"  // Набрать X очков для звания «Гуру»
        };

        string gameLeaderboard = "GAME_LEADERBOARD_ID";

        /// <summary>
        /// Indexed by location id in UpdateAll, so it needs one entry per location (8 here).
        /// </summary>
        string[] locationLeaderboards =
        {
            "LOCATION_LEADERBOARD_ID_0", // Первопроходец
            "LOCATION_LEADERBOARD_ID_1", // Младший стрелок
            "LOCATION_LEADERBOARD_ID_2", // Любитель
            "LOCATION_LEADERBOARD_ID_3", // Ловкач
            "LOCATION_LEADERBOARD_ID_4", // Исследователь
            "LOCATION_LEADERBOARD_ID_5", // Сильная рука
            "LOCATION_LEADERBOARD_ID_6", // Грубая сила
            "LOCATION_LEADERBOARD_ID_7"  // Убийца
        };

        /// <summary>
        /// Compared against targets hit as a percentage of the level's targets: 9 of 10 gives 90,
        /// which fails the default of 100.
        /// </summary>
        [Tooltip("Коэффициент таргетов для выполнения достижения по уничтоженным таргетам")]
        public float TargetsCompletePercent = 100.0f;

        private Toast toast = new Toast();

        void Start()
        {
            // Routes the Social API calls below to Play Games; it runs in Start, before the first
            // Update calls Connect.
            PlayGamesPlatform.Activate();
        }


        /// <summary>
        /// Zero only before the first Update, which triggers the first sign-in attempt.
        /// </summary>
        int connectCounter = 0;

        [Tooltip("Время повторной попытки соединения с сервисом (сек)")]
        public float reconnectTime = 0;
        float reconnectTimer = 0;

        ConnectStatus status = ConnectStatus.None;

        // Update is called once per frame
        void Update()
        {
            if (connectCounter == 0)
            {
                Connect();
                connectCounter++;
            }
            else if (reconnectTime > 0 && Application.internetReachability != NetworkReachability.NotReachable 
                && GameController.s_Instance.GetGameState() != GameState.Game 
                && status == ConnectStatus.None)
            {
                // A zero timer means the wait is over: connect now and restart the countdown. With
                // reconnectTime 30, attempts are about 30 s apart.
                if (reconnectTimer == 0)
                {
                    Connect();
                    reconnectTimer = reconnectTime;
                    connectCounter++;
                }
                else
                {
                    // Unscaled time keeps the countdown running when timeScale is 0, such as in a
                    // pause.
                    reconnectTimer -= Time.unscaledDeltaTime;
                    if (reconnectTimer < 0)
                    {
                        // Clamped to exactly 0 so the equality check above fires on the next
                        // frame.
                        reconnectTimer = 0;
                    }
                }
            }
        }

         void UnlockAchievement(string achievementId, string achievementsName="")
        {
            // Reports 100% progress, which unlocks the achievement; the callback logs the outcome
            // asynchronously.
            Social.ReportProgress(achievementId, 100.0f, (bool success) =>
            {
                if (success)
                {
                    Debug.Log("Achievement " + achievementId + " - " + achievementsName + " success");
                }
                else
                {
                    Debug.Log("Achievement " + achievementId + " - " + achievementsName + " error");
                }
               
            });

            // Logged right after the request is sent, before the outcome is known.
            Debug.Log("Achievement " + achievementId + " - " + achievementsName + " is unlocked");
        }


        public void UpdateLeaderboard(string leaderboardsId, long score, string leaderboardName = "")
        {
            // The score is sent without comparing against earlier scores; the callback logs the
            // outcome asynchronously.
            Social.ReportScore(score, leaderboardsId, (bool success) =>
            {
                if (success)
                {
                    Debug.Log("Update leaderboard " + leaderboardsId + " - " + leaderboardName + " success");
                }
                else
                {
                    Debug.Log("Update leaderboard " + leaderboardsId + " - " + leaderboardName + " error");
                }

            });

            Debug.Log("Update leaderboard " + leaderboardsId + " - " + leaderboardName + " to " + score);
        }


        public void UpdateAll(LevelResults levelResults)
        {
            // Nothing is reported without a signed-in user.
            if (!Social.localUser.authenticated)
            {
                return;
            }

            // The active location selects the location achievement row and leaderboard below, so
            // it must be within both arrays.
            int locationId = LevelController.s_Instance.GetActiveLocationId();

            //Проверка на достижения уровней
            LevelResults locationResults = GameResultsController.s_Instance.GetLocationSumResults(locationId);
            LevelResults gameResults = GameResultsController.s_Instance.GetGameSumResults();

            //---------------- Лучший результат

            // Прошел уровень
            UnlockAchievement(levelAchievements[0], "Бронзовая медаль");

            //Звезды Пройдены
            if (IsStarsCompleted(levelResults))
            { 
                //Прошел на серебро
                UnlockAchievement(levelAchievements[1], "Серебряная медаль");
            }

            //Звезды и мишени Пройдены
            if (IsTargetsCompleted(levelResults))
            {
                //Прошел на золото
                UnlockAchievement(levelAchievements[2], "Золотая медаль");
            }


            //----------------- Точность
            if (IsStarsCompleted(levelResults))
            {
                //Снайпер 3
                if (levelResults.bullets <= (levelResults.aims + 2))
                {
                    UnlockAchievement(sniperAchievements[0], "Снайпер 3");
                }

                //Снайпер 2
                if (levelResults.bullets <= (levelResults.aims + 1))
                {
                    UnlockAchievement(sniperAchievements[1], "Снайпер 2");
                }

                //Снайпер 1
                if (levelResults.bullets <= (levelResults.aims))
                {
                    UnlockAchievement(sniperAchievements[2], "Снайпер 1");
                }
            }

            // The totalTime check prevents division by zero. With time 12 and totalTime 100 the
            // ratio is 0.12, unlocking the 0.25 and 0.15 tiers but not 0.1.
            if (levelResults.totalTime > 0 && IsStarsCompleted(levelResults))
            {
                float percent = (float)levelResults.time / levelResults.totalTime;

                if (percent <= 0.25f)
                {
                    UnlockAchievement(nimbleAchievements[0], "Шустрила 3");
                }

                if (percent <= 0.15f)
                {
                    UnlockAchievement(nimbleAchievements[1], "Шустрила 2");
                }

                if (percent <= 0.1f)
                {
                    UnlockAchievement(nimbleAchievements[2], "Шустрила 1");
                }
            }



            //----------------- Звание
            if (gameResults.score >= 5000)
            {
                UnlockAchievement(scoreAchievements[0], "Новичек");
            }

            if (gameResults.score >= 10000)
            {
                UnlockAchievement(scoreAchievements[1], "Любитель");
            }

            if (gameResults.score >= 25000)
            {
                UnlockAchievement(scoreAchievements[2], "Продвинутый");
            }

            if (gameResults.score >= 50000)
            {
                UnlockAchievement(scoreAchievements[3], "Профессионал");
            }

            if (gameResults.score >= 75000)
            {
                UnlockAchievement(scoreAchievements[4], "Гуру");
            }

            //Проверка прохождения уровней
            //---------------- Герои

            bool isNextLocationExist = (GameResultsController.s_Instance.GetLevelResults(locationId + 1, 0) != null);

            //Открыта следующая локация и (значит эта все уровни этой локации пройдены)
            if (isNextLocationExist)
            {

                //Achievement Герой
                //первый
                UnlockAchievement(locationAchievements[locationId, 0], "Локация " + locationId + " - Герой 3");

                if (IsStarsCompleted(locationResults))
                {
                    //второй
                    //все звезды
                    UnlockAchievement(locationAchievements[locationId, 1], "Локация " + locationId + " - Герой 2");
                }

                if (IsAllTargetsCompleted(locationId))
                {
                    //третий
                    //все мишени
                    UnlockAchievement(locationAchievements[locationId, 2], "Локация " + locationId + " - Герой 1");
                }
            }

            // Обновление результатов в лидерборды
            UpdateLeaderboard(gameLeaderboard, gameResults.score, "Лучший в игре");
            // Both leaderboards receive summed totals, not this level's score.
            UpdateLeaderboard(locationLeaderboards[locationId], locationResults.score, "Лучший в локации " + locationId);
        }



        //********* Просмотр страницы с достижениями.
        public void ShowAchievements()
        {
            if (Social.localUser.authenticated)
            {
                Social.ShowAchievementsUI();
            }
        }

        //********* Просмотр страницы с лидеботом.
        public void ShowLeaderboards()
        {
            if (Social.localUser.authenticated)
            {
                Social.ShowLeaderboardUI();
            }
        }


        //---------------- Соединение с сервисом

        public void Connect()
        {
            // Already signed-in users are not re-authenticated and `status` is left unchanged.
            if (!Social.localUser.authenticated)
            {
                status = ConnectStatus.Connecting;
                Social.localUser.Authenticate(Connected);
            }
        }

        void Connected(bool result)
        {
            if (result)
            {
                status = ConnectStatus.Connected;

                Debug.Log("GPGS connected");
            }
            else
            {
                toast.showToastOnUiThread(
                    Lang._("Can not connect to Google Play Game Services") + "\n" +
                    Lang._("Achievements and Leaderboards will not be available") + "\n" +
                    Lang._("Connect to internet and try again")
                );

                // Returning to None is what lets Update schedule a retry.
                status = ConnectStatus.None;

                Debug.LogError("GPGS connection fail");
            }

            if (OnConnected != null)
            {
                OnConnected(result);
            }
        }


        public bool isConnected()
        {
            return status == ConnectStatus.Connected;
        }

        public ConnectStatus GetConnectStatus()
        {
            return status;
        }


        // Проверка на прохождение всех уровней на все мишени
        public bool IsAllTargetsCompleted(int locationId)
        {
            Location location = LevelController.s_Instance.locations[locationId];

            // Every level needs stored results that meet the target rule; a missing result fails
            // the check, and a location with no levels passes.
            for (int i = 0; i < location.levels.Length; i++)
            {
                var levelResults = GameResultsController.s_Instance.GetLevelResults(locationId, i);
                if (levelResults == null)
                {
                    return false;
                }

                if (!IsTargetsCompleted(levelResults))
                {
                    return false;
                }
            }

            return true;
        }


        // Проверка на прохождение уровня на все мишени
        public bool IsTargetsCompleted(LevelResults results)
        {
            // The totalTargets check avoids division by zero, and full stars are required as well.
            if (results.totalTargets > 0 && IsStarsCompleted(results) && ((float)results.targets / results.totalTargets * 100.0f) >= TargetsCompletePercent)
            {
                return true;
            }
            return false;
        }

        // Проверка на прохождение на все звезды
        public bool IsStarsCompleted(LevelResults results)
        {
            // Requiring at least one star keeps a level with zero stars and zero total stars from
            // counting as completed.
            return results.stars > 0 && results.stars >= results.totalStars;
        }



        // ========== User information

        public string GetUserId()
        {
            if (Social.localUser.authenticated)
            {
                return Social.localUser.id;
            }

            // An empty string stands for no signed-in user.
            return string.Empty;
        }

        public string GetUserName()
        {
            if (Social.localUser.authenticated)
            {
                return Social.localUser.userName;
            }

            return string.Empty;
        }
    }
}
