/*
 * Creates one hidden GameObject carrying this component the first time instance is read, then
 * passes an address, subject and body to the Etcetera Android email composer.
 */
using UnityEngine;

public class MailApp_PORPG : MonoBehaviour {

    static MailApp_PORPG m_inst;
    public static MailApp_PORPG instance
    {
        get
        {
            if (m_inst == null)
            {
                m_inst = new GameObject("MailApp_PORPG").AddComponent<MailApp_PORPG>() as MailApp_PORPG;
            }
            return m_inst;
        }
    }

    public void OpenMailApp(string iToMail, string iMailSbject, string iContent)
    {
        EtceteraAndroid.showEmailComposer(iToMail, iMailSbject, iContent, false);
    }
}
