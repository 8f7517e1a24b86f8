/*
 * Carries a request to open a view: its view type, modality, arguments and result callback.
 */
using System;

namespace BQuiz.WPF.Messages.Base
{
    public class Message
    {
        public ViewTypes View { get; set; }
        public Boolean Modal { get; set; }
        public object[] Parameters { get; set; }
        public Action<Object> Return { get; set; }
    }
}
