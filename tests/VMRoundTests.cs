/*
 * Tests the GameSetup and Round view models through the MVVM Light default messenger. The
 * constructor registers a listener that records every Message and answers RespondQuestion messages
 * through Message.Return, taking the place of a window. Dispose removes that listener again. A
 * round starts when its Parameters are set to one GameSettings, the same payload the Round message
 * carries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using BQuiz.Game;
using BQuiz.WPF.Messages;
using BQuiz.WPF.Messages.Base;
using BQuiz.WPF.ViewModels;
using GalaSoft.MvvmLight.Messaging;
using Xunit;

namespace BQuiz.Tests
{
    /// <summary>
    /// Listens on the messenger in place of the GameSetup window, which cannot run here. The
    /// messenger is shared, so every test that sends view messages stays in this class.
    /// </summary>
    public class VMRoundTests : IDisposable
    {
        /// <summary>
        /// Every message seen during this test, in the order it was sent.
        /// </summary>
        private readonly List<Message> _messages = new List<Message>();

        /// <summary>
        /// Answers a RespondQuestion message; by default correctly, for the player whose turn it is.
        /// </summary>
        private Func<Message, object> _respondQuestion = x => new RoundQuestionResult()
        {
            RoundQuestion = (RoundQuestion)x.Parameters[2],
            Player = ((GameMatch)x.Parameters[1]).CurrentPlayer,
            IsCorrect = true,
            NumberOfTries = 1
        };

        public VMRoundTests()
        {
            // xUnit creates a new instance for each test, so each test registers its own listener
            // with an empty list and its own answer function.
            Messenger.Default.Register<Message>(this, x =>
            {
                this._messages.Add(x);
                // Only RespondQuestion gets an answer. A Round message is just recorded, so
                // starting a game opens nothing here.
                if (x.View == ViewTypes.RespondQuestion)
                {
                    // The answer is returned while the message is being sent, so
                    // VMRound.QuestionChosen already has its result when the command's Execute
                    // returns.
                    x.Return(this._respondQuestion(x));
                }
            });
        }

        public void Dispose()
        {
            // Without this, listeners from earlier tests would keep recording and answering
            // messages on the shared messenger.
            Messenger.Default.Unregister<Message>(this);
        }

        private static VMRound StartRound(GameSettings settings)
        {
            var viewModel = VMLocator.VMRound;
            // The tests read the titles and the board straight after this assignment, relying on
            // it to run VMRound.ParametersLoaded.
            viewModel.Parameters = new object[] { settings };
            return viewModel;
        }

        [Fact]
        public void StartGameSendsTheRoundMessageWithTheChosenSettings()
        {
            var viewModel = VMLocator.VMGameSetup;
            viewModel.SelectedNumberOfRounds = 3;
            viewModel.SelectedQuestionsPerRound = 10;
            viewModel.SelectedTimeToReadQuestion = 15;
            viewModel.SelectedTimeToAnswerQuestion = 5;
            viewModel.SelectedNumberOfTries = 2;
            viewModel.PenaltyWrongAnswer = true;
            viewModel.HintsCostPoints = true;

            // Each Selected value set above should reach GameSettings; the checks below follow
            // that order: 3, 10, 15, 5, 2.
            viewModel.CmdStartGame.Execute(null);

            var message = Assert.Single(this._messages);
            Assert.Equal(ViewTypes.Round, message.View);
            Assert.True(message.Modal);
            // The Round message carries the settings as its only parameter and opens the view
            // modally.
            var settings = (GameSettings)Assert.Single(message.Parameters);
            Assert.Equal(GameTypes.Turns, settings.GameType);
            Assert.Equal(new[] { 3, 10, 15, 5, 2 }, new[] { settings.NumberOfRounds, settings.QuestionsPerRound, settings.TimeToReadQuestion, settings.TimeToAnswerQuestion, settings.MaxTriesPerQuestion });
            // Setting HintsCostPoints also turns on AllowHints in the settings.
            Assert.True(settings.WrongAnswerPenalty && settings.AllowHints && settings.HintsCostPoints);
            // The settings hold the view model's own player list, not a copy of it.
            Assert.Same(viewModel.PlayerList, settings.PlayerList);
            Assert.Equal(new[] { 1, 2 }, settings.PlayerList.Select(x => x.Id));
            Assert.True(viewModel.ViewEnabled);
        }

        [Fact]
        public void ChoosingAQuestionAsksForItsAnswerAndRefreshesTheBoard()
        {
            // The answering view model, opened as the GameSetup window would, with the correct
            // letter typed as soon as answering opens.
            this._respondQuestion = x =>
            {
                // The real answering view model runs inside the handler with the message's
                // parameters, so this step takes several seconds of its own delays.
                var respondQuestion = VMLocator.VMRespondQuestion;
                respondQuestion.Parameters = x.Parameters;
                Assert.True(SpinWait.SpinUntil(() => respondQuestion.CanAnswer, TimeSpan.FromSeconds(5)));
                // Types the letter of the question's single correct answer.
                respondQuestion.UserAnswer = ((RoundQuestion)x.Parameters[2]).Answers.Single(a => a.Item2.IsCorrect).Item1.ToString();
                Assert.True(SpinWait.SpinUntil(() => respondQuestion.DialogResult == true, TimeSpan.FromSeconds(10)));
                return respondQuestion.ResultValue;
            };
            var settings = Settings.Of(players: 2, rounds: 2);
            var viewModel = StartRound(settings);

            Assert.Equal("Round 1 of 2", viewModel.RoundTitle);
            Assert.Equal("Player 1's turn", viewModel.PlayerTitle);
            Assert.Equal(5, viewModel.CategoryList.Count);
            // Five categories, each worth 10 to 50 in steps of 10.
            Assert.Equal(Enumerable.Repeat(new[] { 10, 20, 30, 40, 50 }, 5).SelectMany(x => x), viewModel.Questions.Select(x => x.Value));

            // Slot 2 is the third question of the first category, worth 30, so Player 1 should
            // reach 30 while Player 2 stays at 0.
            var question = viewModel.Questions[2];
            viewModel.CmdChooseQuestion.Execute(question);

            var message = Assert.Single(this._messages);
            Assert.Equal(ViewTypes.RespondQuestion, message.View);
            Assert.Same(settings, message.Parameters[0]);
            Assert.IsType<GameMatch>(message.Parameters[1]);
            Assert.Same(question, message.Parameters[2]);
            Assert.Equal(new[] { 30, 0 }, viewModel.PlayerList.Select(x => x.Score));
            // After the result is handled, the turn passes to Player 2.
            Assert.Equal("Player 2's turn", viewModel.PlayerTitle);
            Assert.False(viewModel.Questions[2].IsAvailable);
            // The chosen question stays on the board but can no longer be chosen.
            Assert.False(viewModel.CmdChooseQuestion.CanExecute(viewModel.Questions[2]));
        }

        [Fact]
        public void MatchIsOverAfterTheLastQuestionOfTheLastRound()
        {
            // The default handler answers every question correctly and at once. Five choices
            // finish round 1, and round 2 starts with a fresh, fully available board.
            var viewModel = StartRound(Settings.Of(players: 2, rounds: 2, questionsPerRound: 5));

            for (var i = 0; i < 5; i++)
            {
                viewModel.CmdChooseQuestion.Execute(viewModel.Questions.First(x => x.IsAvailable));
            }
            Assert.Equal("Round 2 of 2", viewModel.RoundTitle);
            Assert.All(viewModel.Questions, x => Assert.True(x.IsAvailable));

            for (var i = 0; i < 5; i++)
            {
                viewModel.CmdChooseQuestion.Execute(viewModel.Questions.First(x => x.IsAvailable));
            }

            // After the tenth answer the match is over: the titles change, the board is null, and
            // all ten RespondQuestion messages were recorded.
            Assert.Equal("The match is over", viewModel.RoundTitle);
            Assert.Null(viewModel.Questions);
            Assert.Equal(10, this._messages.Count);
            Assert.Equal(2, viewModel.PlayerList.Count);
            // Every answer was correct, so the scores add up to more than zero.
            Assert.True(viewModel.PlayerList.Sum(x => x.Score) > 0);
        }
    }
}
