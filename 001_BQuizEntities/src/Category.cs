/*
 * Holds a question category: a numeric id and its description text.
 */
namespace BQuiz.Entities
{
    public class Category
    {
        public int Id { get; set; }
        public string Description { get; set; }
    }
}
