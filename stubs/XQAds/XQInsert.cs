// Stand-in for the XQ interstitial ad service: there is no ad service here, so no ad is ever shown.
using UnityEngine;

namespace XQPlugins
{
    public class XQInsert
    {
        static XQInsert _instance;

        public static XQInsert instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new XQInsert();
                }
                return _instance;
            }
        }

        public void initAD()
        {
            Debug.Log("XQInsert.initAD: no ad service");
        }
    }
}
