// Stand-in for Unity's Application: Quit raises `quitting` (the process keeps running), OpenURL keeps the last link opened.
using System;

namespace UnityEngine
{
    public static class Application
    {
        public static event Action quitting;

        // 마지막으로 연 링크 (브라우저가 없으니 기록만)
        public static string openedURL { get; private set; }

        public static void Quit()
        {
            if (quitting != null)
            {
                quitting();
            }
        }

        public static void OpenURL(string _url)
        {
            openedURL = _url;
        }
    }
}
