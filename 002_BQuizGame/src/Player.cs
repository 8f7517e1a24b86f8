/*
 * A participant; GameMatch wraps each one in a MatchPlayer for scoring.
 */
using System;

namespace BQuiz.Game
{
    public class Player
    {
        public Int32 Id { get; set; }
        public String Name { get; set; }
        public Int32 Level { get; set; }
        public Char ChallengeKey { get; set; }
    }
}
