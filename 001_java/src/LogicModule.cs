/// <summary>
/// 邏輯模塊。
/// </summary>
public class LogicModule : LogicBaseModule
{
    /// <summary>
    /// Chooses the network path. The default is one of the remote constants below. A null or empty
    /// value makes LogicModuleDefaultSetting add VirtualServerModule instead of NetworkModule.
    /// Because the field is static, any change must happen before Start runs.
    /// </summary>
    public static string ip = AWS_TOKYO_IP;

    /// <summary>
    /// Passed together with ip to networkModule.Connect.
    /// </summary>
    public static int PORT = 1688;

    public const string localIP = "192.168.110.113";
    public const string neeIP = "192.168.110.14";
    public const string lotusIP = "192.168.110.16";
    public const string tonyIP = "192.168.110.19";
    public const string minIP = "192.168.110.22";
    public const string alanIP = "192.168.20.119";
    public const string HadesIP = "192.168.110.10";
    public const string RajIp = "192.168.110.120";

    public const string AWS_TOKYO_IP = "203.0.113.10";
    public const string AWS_TOKYO_DEMO = "203.0.113.11";
    public const string AWS_SINGAPORE_IP = "203.0.113.12";

    public static int SERVERLIST_PORT = 1610;
    public static string SERVERLIST_IP = "203.0.113.13";

    /// <summary>
    /// Set to true only when the connection attempt reports failure. Nothing in this class resets
    /// it.
    /// </summary>
    public bool mShowError;

    private INetworkModule networkModule;

    public LogicModule()
        : base()
    {
    }

    // Use this for initialization
    private void Start()
    {
        TeldatiaDebug.Log("LogicModule");

        // All module setup runs here, once, from Start.
        LogicModuleDefaultSetting();
    }

    /// <summary>
    /// 一般初始設定。
    /// </summary>
    private void LogicModuleDefaultSetting()
    {
        AddModule<MonitorModule>();
        AddModule<ChatRoomModule>();
        AddModule<HamiModule>();

        TeldatiaDebug.Log("start NetworkModule...");

        // This choice depends only on whether ip is empty.
        if (string.IsNullOrEmpty(ip))
        {
            TeldatiaModuleManager.Instance.AddModule<VirtualServerModule>();
        }
        else
        {
            TeldatiaModuleManager.Instance.AddModule<NetworkModule>();
        }

        // The lookup uses the NetworkModule name in both branches. The direct cast gives null when
        // nothing is found and throws when the module found is not an INetworkModule.
        networkModule = (INetworkModule)TeldatiaModuleManager.Instance.FindModule("NetworkModule");

        // The = assignment replaces any earlier connect callback. The error and log handlers below
        // use += and add to earlier ones instead.
        networkModule.OnConnectResponse = (bool result) =>
        {
            TeldatiaDebug.Log("OnConnectResponse");
            if (result)
            {
                CorrectionTimePacket tCorrectionTimePacket = new CorrectionTimePacket();

                // The ONETIME handler is registered before the request is sent, so the reply
                // cannot arrive before anything is listening. LoginModule is added only after
                // serverTime has been stored, so login starts with corrected time.
                networkModule.AddPacketHandler(PacketType.CorrectionTimeResPacket, (GamePacket iPacket) =>
                {
                    TeldatiaDebug.Log("CorrectionTimeResPacket");
                    CorrectionTimeResPacket vCorrectionTimeResPacket = iPacket as CorrectionTimeResPacket;

                    dataCenter.serverTime = vCorrectionTimeResPacket.serverTime;
                    AddModule<LoginModule>();
                }, ReceiveHandlerType.ONETIME);

                networkModule.SendPacket(tCorrectionTimePacket);
            }
            else
            {
                mShowError = true;
                TeldatiaDebug.Log("無法連接至伺服器");
                // With a dialog controller, the failure dialog gets the BackToGameSelect key to
                // run after confirmation. Without one, that command runs at once. Either way, the
                // key must have been registered by LogicCommandRegisterModule.
                if (dataCenter.GetDialogController() != null)
                {
                    dataCenter.GetDialogController().ShowDialog(
                         dataCenter.GetGameText(eGameText.MSG_T_CONNECT_FAIL),
                         dataCenter.GetGameText(eGameText.MSG_C_CONNECT_FAIL),
                         dataCenter.GetGameText(eGameText.CONFIRM),
                           typeof(BackToGameSelect).ToString());
                }else{
                    commandSystem.Execute(typeof(BackToGameSelect).ToString());
                }
            }
        };

        TeldatiaDebug.Log("Ip : " + ip);
        // The connect callback is assigned before Connect is called, so its result is not missed.
        networkModule.Connect(ip, PORT);

        AddModule<PacketResponseModule>();

        AddModule<FuMoResponseModule>();

        AddModule<BagResponseModule>();

        AddModule<FriendsResponseModule>();

        AddModule<MailResponseModule>();

        AddModule<RoleResponseModule>();

        AddModule<SoulResponseModule>();

        AddModule<BattleResponseModule>();

        AddModule<GlobalResponseMoudle>();

        AddModule<StoreResponseModule>();

        AddModule<AchievementResponseModule>();

        AddModule<BillingModule>();

        AddModule<PlayerPrefsModule>();

        AddModule<GuideResponseModule>();

        AddModule<TrainingTripResponseModule>();
        AddModule<TrainingTripModule>();
        AddModule<FormationResponseModule>();

        AddModule<FuYingResponseModule>();

        // Added after the network module is already in the manager, which lets this module's Start
        // find it by name.
        AddModule<LogicCommandRegisterModule>();

        dataCenter.SetBackgroundResponseModule(AddModule<BackgroundResponseModule>() as BackgroundResponseModule);//放在CommandRegister的GoToNetworkLoadingScene後

        AddModule<AudioModule>();

        AddModule<DialogModule>();

        AddModule<RequestWWWModule>();

        // Uses += so this logger is added alongside any other error handlers rather than replacing
        // them.
        networkModule.OnErrorHandler += (iCode, iObject) =>
        {
            TeldatiaDebug.Log(string.Format("OnErrorHandler:{0}, {1}", iCode, iObject));
        };

        networkModule.OnLogHandler += (iCode, iObject) =>
        {
            TeldatiaDebug.Log(string.Format("OnLogHandler:{0}, {1}", iCode, iObject));
        };
    }
}
