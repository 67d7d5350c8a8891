// Stand-in for UnityEngine.Advertisements, the ads service: no network. A placement is ready and
// Show reports Finished, unless a caller sets ready or result otherwise.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool ready = true;
        public static ShowResult result = ShowResult.Finished;

        public static bool IsReady(string placementId) => ready;

        public static void Show(string placementId, ShowOptions showOptions) => showOptions.resultCallback(result);
    }
}
