/*
 * Sets up Firebase messaging and analytics when the component starts. It records the push token
 * and subscribes to a broadcast topic while the Info setting is on. Per-type notification switches
 * are kept in PlayerPrefs under "option" plus the type name, defaulting to 1 for on. Local
 * notifications go through an Android Java plugin as a message and a delay in seconds, worked out
 * from the server time in CWebRequestManager. InitNotification stores the battle schedule and
 * schedules battle, energy, repair and treasure alerts; ReSetNotification repeats this from the
 * stored schedule. Both clear all pending notifications first.
 */
using Firebase;
using UnityEngine;
using System;
using System.Collections.Generic;
using Firebase.Messaging;


public class NotificationManager : CMonoSingleton<NotificationManager>
{
    /// <summary>
    /// The names build PlayerPrefs keys such as optionBattle, so renaming a member changes which
    /// stored setting it reads.
    /// </summary>
    public enum LocalNotificationType
    {
        Info = 0,               // お知らせ
        Battle = 1,             // 戦闘
        Energy = 2,             // エナジー回復
        Repair = 3,             // 修理完了
        Treasure = 4,           // 宝箱
    }

    /// <summary>
    /// Holds 1 for an enabled type; every other value counts as disabled.
    /// </summary>
    Dictionary<LocalNotificationType, int> NotificationTypeDic;

    public bool isTokenReceived;
    public string receivedToken;

    /// <summary>
    /// Every device with Info enabled is subscribed to this one shared topic.
    /// </summary>
    string topic = "AllUser";
    /// <summary>
    /// Kept so ReSetNotification can reschedule battles without a new schedule from the caller.
    /// </summary>
    List<Pb.PBPlayerInfoHomeResp.BattleSchedule> BattleSchedule = new List<Pb.PBPlayerInfoHomeResp.BattleSchedule>( );
    /// <summary>
    /// Starts as unavailable so SetUserID keeps waiting until the check in Start, or its
    /// continuation, reports Available.
    /// </summary>
    private DependencyStatus dependencyStatus = DependencyStatus.UnavailableOther;
    private void Start()
    {
        // Loads the switches before Firebase setup, which reads the Info switch.
        InitNotificationType();

        dependencyStatus = FirebaseApp.CheckDependencies();
        if (dependencyStatus != DependencyStatus.Available)
        {
            // Dependencies are re-checked after the fix attempt; setup only runs if they became
            // available.
            FirebaseApp.FixDependenciesAsync().ContinueWith(task => {
                dependencyStatus = FirebaseApp.CheckDependencies();
                if (dependencyStatus == DependencyStatus.Available)
                {
                    InitializeFirebase();
                }
                else
                {
                    Debug.LogError(
                      "Could not resolve all Firebase dependencies: " + dependencyStatus);
                }
            });
        }
        else
        {
            InitializeFirebase();
        }
    }

    private void InitializeFirebase()
    {
        isTokenReceived = false;
        receivedToken = string.Empty;
        // Both handlers are removed again in OnDestroy.
        FirebaseMessaging.TokenReceived += OnTokenReceived;
        FirebaseMessaging.MessageReceived += OnMessageReceived;
        // A player who turned Info off is not resubscribed at startup.
        if (IsActiveLocalNotification(LocalNotificationType.Info))
        {
            FirebaseMessaging.Subscribe(topic);
        }
        Firebase.Analytics.FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
    }

    //InitializeFirebase()が終了したらコールバック 
    public System.Collections.IEnumerator SetUserID(string userId)
    {
        // Polls each frame until Firebase dependencies are confirmed available.
        while (dependencyStatus != DependencyStatus.Available) 
        {
            yield return null;
        }
        Firebase.Analytics.FirebaseAnalytics.SetUserId(userId);
        Firebase.Analytics.FirebaseAnalytics.LogEvent(Firebase.Analytics.FirebaseAnalytics.EventLogin);
        int nowUserId = 0;
        // The do-while yields at least one frame, then keeps polling until a push token has
        // arrived and save data gives a nonzero user id.
        do
        {
            CUserData userData = 
                CSaveDataManager.Instance.UserData;
            // Missing user data counts as 0, which keeps the loop waiting. The long id is narrowed
            // to int for this check only.
            nowUserId = 
                userData == null ? 0 : 
                (
                    int)CNetworkManager.GetLongUserId(
                    userData.UserId
                    );
            yield return null;
        } while (!IsReceivedToken()|| nowUserId == 0);

        // The token goes to the server without success or failure callbacks, so the result is not
        // checked here.
        Pb.PBTokenSend sendPb = new Pb.PBTokenSend();
        sendPb.Devicetoken = receivedToken;
        CWebRequestManager.Instance.Send(
            sendPb,
            null,
            null
            );
    }

    public void OnDestroy()
    {
        FirebaseMessaging.MessageReceived -= OnMessageReceived;
        FirebaseMessaging.TokenReceived -= OnTokenReceived;
    }

    public string GetRemoteToken()
    {
        return receivedToken;
    }

    public bool IsReceivedToken()
    {
        return isTokenReceived;
    }

    /// <summary>
    /// Subscribes to the topic on every token only while the Info setting is on, so a player who
    /// turned Info off stays unsubscribed.
    /// </summary>
    public void OnTokenReceived(object sender, TokenReceivedEventArgs token)
    {
        Debug.Log("Received Registration Token: " + token.Token);
        // Stores the latest token; a token refresh overwrites it.
        receivedToken = token.Token;
        isTokenReceived = true;
        if (IsActiveLocalNotification(LocalNotificationType.Info))
        {
            FirebaseMessaging.Subscribe(topic);
        }
    }

    public void OnMessageReceived(object sender, MessageReceivedEventArgs e)
    {
        Debug.Log("Received a new message from: " + e.Message.From);
    }


    /// <summary>
    /// The delay is in seconds from now. Both scheduling and cancelling pass the fixed value 0 to
    /// the plugin, and badgeNumber is not passed on.
    /// </summary>
    public void SetNotification(string message, int delayTime, int badgeNumber = 1)
    {
        GetAndroidPlugin().CallStatic(
            "setLocalNotification",
            GetContext( ),
            "無人戦争2099",
            message,
            0,
            delayTime
            );
    }

    public void RemoveAllNotifications()
    {
        // Called before each rescheduling pass and when the app resumes.
        GetAndroidPlugin().CallStatic(
            "cancelLocalNotification",
            GetContext( ),
            0
            );
    }

    AndroidJavaClass GetAndroidPlugin()
    {
        // A new Java class handle is made on each call.
        return new AndroidJavaClass("jp.ne.donuts.mylibrary.LocalNotification");
    }

    AndroidJavaObject GetContext()
    {
        // Gets the Android application context from the current Unity activity.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        return jo.Call<AndroidJavaObject>("getApplicationContext");
    }

    private void InitNotificationType( )
    {
        NotificationTypeDic = new Dictionary<LocalNotificationType, int>( );
        foreach( LocalNotificationType eachType in Enum.GetValues( typeof( LocalNotificationType ) ) )
        {
            // A missing key defaults to 1, so every type starts enabled.
            int state = PlayerPrefs.GetInt( "option" + eachType.ToString( ), 1 );
            NotificationTypeDic[ eachType ] = state;
        }
    }

    public void SetNotificationType( LocalNotificationType type, int active )
    {
        // Builds the map on demand, since this may be called before Start has run.
        if( NotificationTypeDic == null )
        {
            NotificationTypeDic = new Dictionary<LocalNotificationType, int>( );
        }
        NotificationTypeDic[ type ] = active;
        // Saved right away so the choice survives a restart.
        PlayerPrefs.SetInt( "option" + type.ToString( ), active );
        PlayerPrefs.Save( );
        if( type == LocalNotificationType.Info )
        {
            // Only the Info type controls the topic subscription. Any value other than 1
            // unsubscribes, matching how IsActiveLocalNotification reads it.
            if( active == 1 )
            {
                FirebaseMessaging.Subscribe( topic );
            }
            else
            {
                FirebaseMessaging.Unsubscribe( topic );
            }
        }
    }

    public bool IsActiveLocalNotification( LocalNotificationType type )
    {
        // Falls back to the stored preference, with 1 as the default, when the map is missing or
        // lacks the type.
        if( NotificationTypeDic == null || !NotificationTypeDic.ContainsKey( type ) )
        {
            int state = PlayerPrefs.GetInt( "option" + type.ToString( ), 1 );
            return state == 1;
        }
        return NotificationTypeDic[ type ] == 1;
    }

    void OnApplicationPause( bool isPause )
    {
        // On resume, pending local notifications are cancelled; they are scheduled again only by
        // InitNotification or ReSetNotification.
        if( !isPause )
        {
            // 起動時にNotificationの設定を変更する。
            RemoveAllNotifications( );
        }
    }
    /// <summary>
    /// プレイ情報
    /// </summary>
    /// <param name="inScadule"></param>
    public void InitNotification( List<Pb.PBPlayerInfoHomeResp.BattleSchedule> inScadule )
    {
        // Clearing first means each call replaces the whole pending set.
        CMonoSingleton<NotificationManager>.Instance.RemoveAllNotifications( );
        BattleSchedule.Clear( );
        // Copies the caller's list so ReSetNotification later reuses this exact schedule.
        BattleSchedule = new List<Pb.PBPlayerInfoHomeResp.BattleSchedule>( inScadule );
        ///起動時の設定
        foreach ( var scadule in BattleSchedule )
        {
            System.TimeZone tz = TimeZone.CurrentTimeZone;
            System.TimeSpan offSet = tz.GetUtcOffset( DateTime.Now );
            // StartDate is read as UTC ticks and shifted by the current UTC offset. Example: with
            // +9 hours, 11:00 UTC becomes 20:00 local.
            System.DateTime Date = new System.DateTime( scadule.StartDate , DateTimeKind.Utc );
            System.DateTime localDate = Date + offSet;
            CMonoSingleton<NotificationManager>.Instance.SetBattleNotifications( localDate );
        }

        ///エナジー回復
        System.DateTime energyRecoverDate = CSaveDataManager.Instance.UserData.StaminaRecoverDate;
        uint staminaNum = CSaveDataManager.Instance.UserData.Stamina;
        uint maxStaminaNum = CSaveDataManager.Instance.UserData.MaxStamina;
        // An energy alert is only set while stamina is below its maximum.
        if ( staminaNum < maxStaminaNum )
        {
            CMonoSingleton<NotificationManager>.Instance.SetEnergyNotifications( energyRecoverDate );
        }

        // Every weapon still under repair at the server's current time gets an alert at its repair
        // end.
        CSaveDataManager.Instance.UserData.ForEachWeaponData(
            data =>
            {
                if (
                CMonoSingleton<CWebRequestManager>.Instance.NowTime < data.RepairEndDate
                )
                {
                    CMonoSingleton<NotificationManager>.Instance.SetRepairNotifications(
                        data.Def.Name,
                        data.RepairEndDate
                        );
                }
                return true;
            }
        );
        

        //宝箱
        if( !IsActiveLocalNotification( LocalNotificationType.Treasure ) )
        {
            // With Treasure disabled, the treasure list is never requested.
            return;
        }
        // Treasure alerts are set in the reply callback, so they arrive after this method returns.
        Pb.PBTreasureList send = new Pb.PBTreasureList( );
        CMonoSingleton<CWebSocketManager>.Instance.Send(
            send,
            this,
            ( result , obj ) =>
            {
                Pb.PBTreasureListResp pb = obj as Pb.PBTreasureListResp;
                // Errors, timeouts and replies of the wrong type are ignored, and no treasure
                // alert is set.
                if ( result == EWebSockResult.Error
                    || result == EWebSockResult.Timeout
                    || CObjectExtension.IsNull( pb )
                    )
                {
                    return;
                }
                // 正常
                switch( pb.status )
                {
                    case Pb.PBTreasureListResp.Status.SUCCESS:
                        ///開封時間となったので、最新状態に更新する。
                        for (int i = 0; i < pb.TreasureBoxes.Count; i++)
                        {
                            DateTime picDate = new DateTime(pb.TreasureBoxes[i].OpenBeginDate, DateTimeKind.Utc);
                            // Open time is the UTC start tick plus OpenTime seconds. Example: a
                            // box started at 10:00 with 3600 seconds opens at 11:00 and is
                            // scheduled only if that is still ahead of NowTime.
                            DateTime openDate = picDate.AddSeconds(pb.TreasureBoxes[i].OpenTime);
                            if (
                            CMonoSingleton<CWebRequestManager>.Instance.NowTime < openDate
                            )
                            {
                                CMonoSingleton<NotificationManager>.Instance.SetTresureNotifications(
                                    openDate
                                    );
                            }
                        }
                        break;
                    case Pb.PBTreasureListResp.Status.FAILURE:
                        break;
                }
                return;
            });
    }
    /// <summary>
    /// バトル・エナジー回復
    /// </summary>
    public void ReSetNotification()
    {
        //通知システムの通知情報をすべて削除
        CMonoSingleton<NotificationManager>.Instance.RemoveAllNotifications();

        //バトル
        TimeSpan offSet = TimeZone.CurrentTimeZone.GetUtcOffset( DateTime.Now );
        // The offset is computed once here, while InitNotification computes it per entry; both
        // read the current local offset.
        foreach ( var scadule in BattleSchedule )
        {
            DateTime localDate = new DateTime( scadule.StartDate , DateTimeKind.Utc ) + offSet;
            CMonoSingleton<NotificationManager>.Instance.SetBattleNotifications(localDate);
        }
        //エナジー回復
        System.DateTime energyRecoverDate = CSaveDataManager.Instance.UserData.StaminaRecoverDate;
        uint staminaNum = CSaveDataManager.Instance.UserData.Stamina;
        uint maxStaminaNum = CSaveDataManager.Instance.UserData.MaxStamina;
        if ( staminaNum < maxStaminaNum )
        {
            CMonoSingleton<NotificationManager>.Instance.SetEnergyNotifications(energyRecoverDate);
        }
        CSaveDataManager.Instance.UserData.ForEachWeaponData(
            data =>
            {
                if (
                CMonoSingleton<CWebRequestManager>.Instance.NowTime < data.RepairEndDate
                )
                {
                    CMonoSingleton<NotificationManager>.Instance.SetRepairNotifications(
                        data.Def.Name,
                        data.RepairEndDate
                        );
                }
                return true;
            }
        );

        ///宝箱
        if( !IsActiveLocalNotification( LocalNotificationType.Treasure ) )
        {
            return;
        }
        // The same treasure request and reply handling as InitNotification.
        Pb.PBTreasureList send = new Pb.PBTreasureList( );
        CMonoSingleton<CWebSocketManager>.Instance.Send(
            send,
            this,
            ( result , obj ) =>
            {
                Pb.PBTreasureListResp pb = obj as Pb.PBTreasureListResp;
                if ( result == EWebSockResult.Error
                    || result == EWebSockResult.Timeout
                    || CObjectExtension.IsNull( pb )
                    )
                {
                    return;
                }
                // 正常
                switch( pb.status )
                {
                    case Pb.PBTreasureListResp.Status.SUCCESS:
                        ///開封時間となったので、最新状態に更新する。
                        for (int i = 0; i < pb.TreasureBoxes.Count; i++)
                        {
                            DateTime picDate = new DateTime(pb.TreasureBoxes[i].OpenBeginDate, DateTimeKind.Utc);
                            DateTime openDate = picDate.AddSeconds(pb.TreasureBoxes[i].OpenTime);
                            if (
                            CMonoSingleton<CWebRequestManager>.Instance.NowTime < openDate
                            )
                            {
                                CMonoSingleton<NotificationManager>.Instance.SetTresureNotifications(
                                    openDate
                                    );
                            }
                        }
                        break;
                    case Pb.PBTreasureListResp.Status.FAILURE:
                        break;
                }
                return;
            });
    }

    //バトル
    public void SetBattleNotifications( DateTime date )
    {
        TimeZone tz = TimeZone.CurrentTimeZone;
        TimeSpan offSet = tz.GetUtcOffset(DateTime.Now);
        
        // Server time is shifted to local time so it can be compared with the local battle start
        // passed in.
        DateTime nowDate = CWebRequestManager.Instance.NowTime + offSet;
        Debug.Log( "::DATE::" + nowDate.ToString( "yyyy/MM/dd HH:mm:ss" ) );
        Debug.Log( "::DATE::" + date.ToString( "yyyy/MM/dd HH:mm:ss" ) );
        // The date log lines above run even when battle alerts are disabled.
        if( !IsActiveLocalNotification(LocalNotificationType.Battle))
        {
            return;
        }
        if( date < nowDate )
        {
            return;///通知日時が現在日時よりも前。
        }
        TimeSpan span = date - nowDate;
        Debug.Log("span::" + span);
        // The alert fires 300 seconds before the start. Example: start 20:00, now 19:00, span
        // 3600, so the delay is 3300 and the alert fires at 19:55. A start less than five minutes
        // away gets no alert.
        double sec = span.TotalSeconds - 300;
        if (sec < 0)
        {
            return;
        }
        SetNotification("間も無く対戦開始時刻です！", (int)sec);
    }

    //エナジー回復
    public void SetEnergyNotifications( DateTime date )
    {
        if( !IsActiveLocalNotification( LocalNotificationType.Energy ) )
        {
            return;
        }

        // Unlike battles, the date is compared with NowTime directly, with no local offset.
        if( date < CWebRequestManager.Instance.NowTime )
        {
            return;///通知日時が現在日時よりも前。
        }
        TimeSpan span = date - CWebRequestManager.Instance.NowTime;
        double sec = span.TotalSeconds;
        if (sec < 0)
        {
            return;
        }
        // The cast truncates. Example: 1800.7 seconds becomes a delay of 1800.
        SetNotification("エナジー回復しました!", (int)sec);
    }

    //修理完了
    public void SetRepairNotifications( string inWeaponName , DateTime date )
    {
        // The message is the weapon name followed by a fixed suffix.
        if( !IsActiveLocalNotification( LocalNotificationType.Repair ) )
        {
            return;
        }

        if( date < CWebRequestManager.Instance.NowTime )
        {
            return;///通知日時が現在日時よりも前。
        }
        TimeSpan span = date - CWebRequestManager.Instance.NowTime;
        double sec = span.TotalSeconds;
        if (sec < 0)
        {
            return;
        }
        SetNotification(inWeaponName + "の修理が完了しました！", (int)sec);
    }

    //宝箱
    public void SetTresureNotifications( DateTime date )
    {
        // Checked again here, even though the callers skip the request when Treasure is off.
        if( !IsActiveLocalNotification( LocalNotificationType.Treasure ) )
        {
            return;
        }

        if( date < CWebRequestManager.Instance.NowTime )
        {
            return;///通知日時が現在日時よりも前。
        }
        TimeSpan span = date - CWebRequestManager.Instance.NowTime;
        double sec = span.TotalSeconds;
        if (sec < 0)
        {
            return;
        }
        // Uses the same delay calculation as the energy and repair alerts.
        SetNotification( "宝箱の開封が完了しました！" , (int)sec );
    }


}
