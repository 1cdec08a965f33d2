using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;

namespace creachopedia.Tests
{
    // Console and current folder are process-wide: the tests share one class, so xunit runs them one by one.
    public class ProgramTests
    {
        const string Prompt = "Please input a creacher name, (a) to add a creacher, or (q) to quit 0u0";

        // Runs Main as the program starts it, in a folder holding its own creachopedia.json.
        static string Run(string folder, params string[] lines)
        {
            var output = new StringWriter();
            // The trailing newline ends the last input line too, so every entry in lines is read
            // as one full line.
            Console.SetIn(new StringReader(string.Join("\n", lines) + "\n"));
            Console.SetOut(output);
            // The program is run from this folder, so its saved creachopedia.json is the one the
            // test reads back.
            Directory.SetCurrentDirectory(folder);
            Assembly.Load("creachopedia").EntryPoint.Invoke(null, new object[] { new string[0] });
            return output.ToString();
        }

        static string Folder(string json)
        {
            // Each run gets a new temp folder, so creachers saved by one test never show up in
            // another.
            string folder = Directory.CreateTempSubdirectory("creachopedia").FullName;
            File.WriteAllText(Path.Combine(folder, "creachopedia.json"), json);
            return folder;
        }

        /// <summary>
        /// Messages contain '?', '!' and '(', so they are escaped and counted as literal text.
        /// </summary>
        static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;

        [Fact]
        public void StartsAndQuits()
        {
            foreach (string quit in new[] { "q", "QUIT" })
            {
                string output = Run(Folder("{}"), quit);
                Assert.StartsWith(Prompt, output);
                Assert.Contains("for you for using the CreachoPedia, please come again!!!!", output);
            }
        }

        [Fact]
        public void LooksUpCreachersByName()
        {
            // Footsie counts 0, 1 and 3 hit three different remarks, and "blob" shows that lookup
            // is case-sensitive.
            string output = Run(Folder(@"{
                ""Blob"": {""name"": ""Blob"", ""_footsies"": 0, ""type"": ""creacher of the sea""},
                ""Hop"": {""name"": ""Hop"", ""_footsies"": 1, ""type"": ""creacher of the land""},
                ""Tri"": {""name"": ""Tri"", ""_footsies"": 3, ""type"": ""creacher of the sky""}}"),
                "Blob", "Hop", "Tri", "blob", "q");
            Assert.Contains("Hello, my name is... Blob. I am a creacher of the sea, and I have 0 footsies.", output);
            Assert.Contains("I cannot stip or step! I have 0 footsies!", output);
            Assert.Contains("Hello, my name is... Hop. I am a creacher of the land, and I have 1 footsies.", output);
            Assert.Contains("The Hop only has 1 footsie, but it does its best.", output);
            Assert.Contains("Hello, my name is... Tri. I am a creacher of the sky, and I have 3 footsies.", output);
            Assert.Contains("The Tri steps, and rather well I might add.", output);
            Assert.Contains("I don't know what blob is! What on boo Earth?!!?!?!?", output);
        }

        [Fact]
        public void AddsACreacherThatIsFoundAgainAfterARestart()
        {
            string folder = Folder("{}");
            // "Al" and "many" are each rejected once, so the name and footsies prompts appear
            // twice. 5 footsies gets both the "a lot" and the "odd" remark.
            string output = Run(folder, "a", "Al", "Bob", "many", "5", "Sea", "z", "f", "z", "v", "", "Bob", "q");
            Assert.Contains("Sorry, this name is invalid, please try again.", output);
            Assert.Contains("Sorry, this is not a number!", output);
            Assert.Contains("That's a lot of footsies!!!! 0u0", output);
            Assert.Contains("An odd number of footsies? What a strange creacher!", output);
            Assert.Contains("Sorry, this type is invalid, please try again.", output);
            Assert.Contains("Sorry, this surface relation did not match one of the three listed above.", output);
            Assert.Equal(2, Count(output, "Please enter a name for the creacher!"));
            Assert.Equal(2, Count(output, "How many footsies?"));
            Assert.Equal(2, Count(output, "Please enter a method of locomotion:"));
            Assert.Equal(2, Count(output, "Please enter your creacher's relation to the surface"));
            Assert.Contains("Creacher adde! 0u0", output);
            const string intro = "Hello, my name is... Bob. I am a creacher of the sea, and I have 5 footsies.";
            Assert.Contains(intro, output);
            Assert.Contains("\"Bob\"", File.ReadAllText(Path.Combine(folder, "creachopedia.json")));

            // A second run in the same folder proves Bob was saved: re-adding him is refused and
            // lookup still finds him.
            output = Run(folder, "a", "Bob", "q", "Bob", "q");
            Assert.Contains("Sorry, Bob is already in the CreachoPedia, please try another name.", output);
            Assert.Contains(intro, output);
            Assert.Contains("The Bob steps, and rather well I might add.", output);
        }

        [Fact]
        public void StepsBackAndCancelsTheAddPrompt()
        {
            string folder = Folder("{}");
            // "x" at the name prompt cancels the add. "x" at footsies goes back to the name
            // prompt, so there are 3 name prompts. "q" mid-add quits without saving, so Bob stays
            // unknown.
            string output = Run(folder, "a", "x", "", "a", "Bob", "x", "Bob", "3", "q", "Bob", "q");
            Assert.Contains("please hit enter to continue", output);
            Assert.Equal(4, Count(output, Prompt));
            Assert.Equal(3, Count(output, "Please enter a name for the creacher!"));
            Assert.Equal(2, Count(output, "How many footsies?"));
            Assert.Contains("I don't know what Bob is!", output);
            // Trim allows a trailing newline. "{}" means nothing was written.
            Assert.Equal("{}", File.ReadAllText(Path.Combine(folder, "creachopedia.json")).Trim());
        }

        [Fact]
        public void AnswersGreetings()
        {
            string output = Run(Folder("{}"), "henlo", "HENLO!", "heenlo", "Heenlo!", "*pats*", "q");
            Assert.Equal(4, Count(output, "Well heenlo to you too! 0u0"));
            Assert.Contains("Oh! Thank you!", output);
        }
    }
}
