/*
 * Outcome of one question turn, which HandleQuestionResult turns into a change to the player's
 * score.
 */
using System;

namespace BQuiz.Game
{
    public class RoundQuestionResult
    {
        public RoundQuestion RoundQuestion { get; set; }
        public MatchPlayer Player { get; set; }
        public Boolean IsCorrect { get; set; }
        public Int32 NumberOfTries { get; set; }
        public Boolean UsedHint { get; set; }
    }
}
