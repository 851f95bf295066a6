/// <summary>
/// Before sending a MailOpenParcelPacket for the mail serial ID in the first argument, it scans the
/// Mail_LastMailList from SafeManager, when present, for that mail with mailState 0. If the title
/// starts with either prefix key and the two-character suffix first appears at Length minus 2, a
/// flag is set in SafeManager and the prefixes and suffix are stripped, so prefix, 300 and suffix
/// trims to 300, stored as Mail_LastECoin_FaceForeHead, while unparsable text stores no amount. The
/// loop breaks at the first mail containing the first key and suffix, even if the prefix test
/// fails. The reply goes to MailResponseModule as OpenParcel.
/// </summary>
internal class MailOpenParcelCommand : LogicCommandBase {
    public MailOpenParcelCommand(ILogicCommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule) {
    }

    override public void Execute(params object[] iArgs) {
        try {
            //MyCard 抽換臉皮遊戲幣
            MailStruct[] list = (MailStruct[])SafeManager.Instance.Get("Mail_LastMailList");
            if(list != null)
            {
                for (int i1 = 0; i1 < list.Length; i1 ++ )
                {
                    if (list[i1].mailSerialID == (int)iArgs[0] && list[i1].mailState == 0)
                    {
                        string keyString1               = "MyCard";
                        string mycardthirdkey           = "MyCard儲值 ";
                        string mycardfirstkey           = "MyCard首次儲值 ";
                        string mycardlastkey            = " 點";
                        if (list[i1].title.Contains(keyString1) && list[i1].title.Contains(mycardlastkey))
                        {
                            if ((list[i1].title.IndexOf(mycardthirdkey) == 0 && list[i1].title.Length - list[i1].title.IndexOf(mycardlastkey) == 2) ||
                                (list[i1].title.IndexOf(mycardfirstkey) == 0 && list[i1].title.Length - list[i1].title.IndexOf(mycardlastkey) == 2))
                            {
                                SafeManager.Instance.Set("Mail_isGetSamsungECoin", true);
                                string strECoinCount            = list[i1].title;
                                strECoinCount                   = strECoinCount.Replace(mycardthirdkey, string.Empty);
                                strECoinCount                   = strECoinCount.Replace(mycardfirstkey, string.Empty);
                                strECoinCount                   = strECoinCount.Replace(mycardlastkey, string.Empty);
                                strECoinCount                   = strECoinCount.Trim();
                                int nECoin                      = 0;
                                if (int.TryParse(strECoinCount, out nECoin))
                                {
                                    SafeManager.Instance.Set("Mail_LastECoin_FaceForeHead", nECoin);
                                }
                            }
                            break;
                        }
                    }
                }
            }
            MailOpenParcelPacket packet = new MailOpenParcelPacket();
            packet.mailSerialID = (int)iArgs[0];
            netManager.AddPacketHandler(PacketType.MailOpenParcelResPacket, delegate(GamePacket iPacket) {
                TeldatiaModuleManager.Instance.SendMessage(typeof(MailResponseModule).ToString(), GetType().Name.ToString(), (int)eMailModuleMessage.OpenParcel, packet, iPacket);
            });
            netManager.SendPacket(packet);
        }
        catch (System.Exception e) {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), e));
        }
    }
}
