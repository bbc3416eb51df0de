/*
 * Closes a WCF channel without throwing: null and non-channels are ignored, and a failed Close,
 * such as on a faulted channel, falls back to Abort.
 */
using System;
using System.ServiceModel;

namespace RalmeNo.Common.Wcf
{
    public static class WcfUtility
    {
        public static void CloseQuietly(object channel)
        {
            ICommunicationObject communicationObject = channel as ICommunicationObject;
            if (communicationObject == null)
            {
                return;
            }
            try
            {
                communicationObject.Close();
            }
            catch (Exception)
            {
                communicationObject.Abort();
            }
        }
    }
}
