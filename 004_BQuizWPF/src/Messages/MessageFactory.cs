/*
 * Builds a Message describing which view to open and broadcasts it on the default MVVM Light
 * messenger. The helper methods fix the view type, modality and argument array for each screen.
 */
using System;
using BQuiz.Game;
using BQuiz.WPF.Messages.Base;
using GalaSoft.MvvmLight.Messaging;

namespace BQuiz.WPF.Messages
{
    public static class MessageFactory
    {
        /// <summary>
        /// Construye y envía un mensaje pidiendo la apertura de una vista
        /// </summary>
        public static void SendMessage(ViewTypes viewType, Boolean modal = false, object[] parameters = null, Action<Object> returnAction = null)
        {
            Message message = new Message()
            {
                View = viewType,
                Modal = modal,
                Parameters = parameters,
                Return = returnAction
            };
            try
            {
                Messenger.Default.Send<Message>(message);
            }
            catch (Exception ex)
            {
                // Exceptions thrown by recipients are written to the console and not rethrown, so
                // callers never see the failure.
                Console.WriteLine(string.Format("Exception sending the message: {0}", ex));
            }
        }

        public static void GameSetup()
        {
            MessageFactory.SendMessage(ViewTypes.GameSetup, true);
        }

        public static void Round(GameSettings gameSettings)
        {
            MessageFactory.SendMessage(ViewTypes.Round, true, new object[] { gameSettings });
        }

        public static RoundQuestionResult RespondQuestion(GameSettings gameSettings, GameMatch gameMatch, RoundQuestion roundQuestion)
        {
            RoundQuestionResult result = null;

            // The default messenger delivers synchronously, so result is set only if a recipient
            // invokes the callback before Send returns; otherwise this method returns null.
            MessageFactory.SendMessage(ViewTypes.RespondQuestion, true, new object[] { gameSettings, gameMatch, roundQuestion }, (x) => result = (RoundQuestionResult)x);

            return result;
        }


    }
}
