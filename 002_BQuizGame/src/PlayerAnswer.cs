/*
 * Pairs a player with the answer they gave.
 */
using BQuiz.Entities;

namespace BQuiz.Game
{
    public class PlayerAnswer
    {
        public Player Player { get; set; }
        public QuestionAnswer Answer { get; set; }
    }
}
