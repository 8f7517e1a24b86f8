/*
 * Holds one answer option's text and whether it counts as correct.
 */
namespace BQuiz.Entities
{
    public class QuestionAnswer
    {
        public string Answer { get; set; }
        public bool IsCorrect { get; set; }
    }
}
