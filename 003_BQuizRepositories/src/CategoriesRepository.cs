/*
 * Loads quiz categories from the shared game data file and returns either all of them or a random
 * subset without repeats. Every public call rereads and reparses the file through ReadCategories,
 * so nothing is cached between calls.
 */
using BQuiz.Entities;
using BQuiz.ToolsLibrary;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BQuiz.Repositories
{
    public static class CategoriesRepository
    {
        static string dataFile = "Data\\gamedata.bin";

        public static List<Category> GetAllCategories()
        {
            return ReadCategories();
        }

        public static List<Category> GetRandomCategories(int number)
        {
            Random r = new Random();
            List<Category> allCategories = ReadCategories();
            List<Category> selectedCategories = new List<Category>();
            // Stops at the requested number or once every category is taken, so asking for more
            // than exist returns them all, and zero or a negative number returns an empty list.
            while(selectedCategories.Count < number && selectedCategories.Count < allCategories.Count)
            {
                Category c = null;
                do
                {
                    // Redraws until it hits an unchosen category; with 10 categories and 9 already
                    // picked, each draw has a one-in-ten chance to end the loop.
                    c = allCategories[r.Next(0, allCategories.Count)];
                }
                while (selectedCategories.Contains(c) && selectedCategories.Count < allCategories.Count);
                selectedCategories.Add(c);
            }
            return selectedCategories;
        }

        static List<Category> ReadCategories()
        {
            var xml = Tools.ReadXMLDataFile(Path.Combine(Tools.BasePath(), dataFile));
            // Each Category element must have a Name child, because calling .Value on a missing
            // element throws.
            return xml.Root.Element("Categories").Elements("Category")
                        .Select(c => new Category()
                        {
                            Id = Tools.ToIntOrDefault(c.Attribute("Id")),
                            Description = c.Element("Name").Value
                        }).ToList();
        }
    }
}
