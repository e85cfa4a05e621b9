/*
 * Holds application messages, each with a message type, text and an application version number, in
 * a plain list.
 */
using System.Collections.Generic;

namespace CommonLibrary
{
    public class ApplicationMessage
    {


        /// <summary>
        /// Defaults are the MessageOfDay type, empty text and version -1.
        /// </summary>
        public ApplicationMessage()
        {
            AppMessageType = ApplicationMessageType.MessageOfDay;
            Messsages = string.Empty;
            ApplicationVersion = -1;
        }

        public ApplicationMessageType AppMessageType { get; set; }

        public string Messsages { get; set; }

        public int ApplicationVersion { get; set; }
    }

    public class ApplicationMessages : List<ApplicationMessage>
    {
        public ApplicationMessages()
        {
        }
    }
}
