/*
 * Loads quiz questions and their answers from the shared game data file, and picks random,
 * non-repeating questions for each category. GetRandomQuestions filters the freshly parsed list by
 * minimum level and by the requested categories. It then draws from each category in the order
 * given and joins the picks into one list. The file is reread on every call.
 */
using BQuiz.Entities;
using BQuiz.ToolsLibrary;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BQuiz.Repositories
{
    public static class QuestionsRepository
    {
        static string dataFile = "Data\\gamedata.bin";

        public static List<Question> GetAllQuestions()
        {
            return ReadQuestions();
        }

        public static List<Question> GetRandomQuestions(int minimumLevel, List<int> categoriesId, int numberOfQuestionsPerCategory)
        {
            // The level check is inclusive: a minimumLevel of 2 keeps questions at level 2 and
            // above.
            List<Question> filteredQuestions = ReadQuestions().Where(x => x.Level >= minimumLevel && categoriesId.Contains(x.CategoryId)).ToList();
            List<Question> selectedQuestions = new List<Question>();
            Random r = new Random();
            // A category id listed twice is drawn from twice, so its questions can appear twice in
            // the result; categories with no matching question add nothing.
            foreach (var catId in categoriesId)
            {
                var qs = filteredQuestions.Where(x => x.CategoryId == catId).ToList();
                if(qs.Any())
                {
                    List<Question> resultList = new List<Question>();
                    // Caps each category at what it has: asking for 5 when only 3 qualify returns
                    // those 3 in random order.
                    while (resultList.Count < numberOfQuestionsPerCategory && resultList.Count < qs.Count)
                    {
                        Question randomQuestion = null;
                        do
                        {
                            randomQuestion = qs[r.Next(0, qs.Count)];
                        }
                        while (resultList.Contains(randomQuestion) && resultList.Count < qs.Count);
                        resultList.Add(randomQuestion);
                    }
                    selectedQuestions.AddRange(resultList);
                }
            }
            return selectedQuestions;
        }

        static List<Question> ReadQuestions()
        {
            var xml = Tools.ReadXMLDataFile(Path.Combine(Tools.BasePath(), dataFile));
            // CategoryId and Level go through int.Parse, so a missing element or a non-numeric
            // value throws; Explanation goes through ValueOrEmpty, while Description is read
            // directly with .Value.
            return xml.Root.Element("Questions").Elements("Question")
                        .Select(q => new Question()
                        {
                            Id = Tools.ToIntOrDefault(q.Attribute("Id")),
                            CategoryId = int.Parse(q.Element("CategoryId").Value),
                            Level = int.Parse(q.Element("Level").Value),
                            Description = q.Element("Description").Value,
                            Explanation = Tools.ValueOrEmpty(q.Element("Explanation")),
                            Answers = q.Element("Answers").Elements("Answer").Select(a => new QuestionAnswer() {
                                Answer = a.Element("Value").Value,
                                IsCorrect = Tools.ToBoolOrDefault(a.Attribute("IsCorrect"))
                            }).ToList()


                        }).ToList();
        }
    }
}
