/*
 * Pairs a player with a running match score that can go negative.
 */
using System;

namespace BQuiz.Game
{
    public class MatchPlayer
    {
        public Player Player { get; set; }
        public Int32 Score { get; set; }
    }
}
