/*
 * Runs a console loop over a name-keyed dictionary of creachers loaded from creachopedia.json. In
 * base mode, typing a stored name introduces that creacher, and a or add switches to add mode. Add
 * mode moves incarc through steps 1 to 5, printing each step's prompt at the top of the loop and
 * checking the answer below, with the accepted strings kept in Arguments. After step 5, the next
 * line builds a Creacher from those strings, adds it and writes the whole dictionary back to the
 * same file.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Threading;
using System.Text.RegularExpressions;

namespace creachopedia
{
    enum Locomotion {None, Walker, Swimmer, Hopper, Flier, Slitherer, Incher}
    enum SurfaceRel {Below, At, Above}

    class Program
    {
        static void Main(string[] args)
        {
            //Setup...
            string arc = "base";
            int incarc = 1;
            Dictionary<string, string> Arguments = new Dictionary<string, string>();
            string json = File.ReadAllText("creachopedia.json");
            // A missing or unreadable file throws here, before any prompt is shown. Keys are
            // compared exactly, so later lookups are case-sensitive.
            Dictionary<string, Creacher> creachers = JsonConvert.DeserializeObject<Dictionary<string, Creacher>>(json);

            // One table serves both steps 4 and 5, because the letters for locomotion and surface
            // relation do not overlap; each value is an enum member name that Enum.Parse can read.
            Dictionary<string, string> rCreacher = new Dictionary<string, string>
            {
                {"a", "At"},
                {"b", "Below"},
                {"v", "Above"},
                {"n","None"},
                {"w","Walker"},
                {"s","Swimmer"},
                {"h","Hopper"},
                {"f","Flier"},
                {"l","Slitherer"},
                {"i","Incher"}
            };

            while (true)
            {
                //New adding stuff
                if (arc == "base")
                {
                    Console.WriteLine("Please input a creacher name, (a) to add a creacher, or (q) to quit 0u0");
                }
                else if (arc == "add")
                {
                    switch (incarc)
                    {
                        case 0: 
                            Console.WriteLine("please hit enter to continue");
                            break;
                        case 1:
                            Console.WriteLine("Please enter a name for the creacher! Or type (x) to cancel and step back to the previous category, or (q) to cancel addition entirely.");
                            break;
                        case 2: 
                            Console.WriteLine("How many footsies? 0u0 (numerals only plz)");
                            break;
                        case 3: 
                            Console.WriteLine("Please enter a biome (lowercase open text field)");
                            break;
                        case 4:
                            Console.WriteLine ("Please enter a method of locomotion:");
                            Console.WriteLine ("[n]one, [w]alker, [s]wimmer, [h]opper, [f]lier, s[l]itherer, [i]ncher");
                            break;
                        case 5:
                            Console.WriteLine ("Please enter your creacher's relation to the surface: [b]elow, [a]t, abo[v]e");
                            break;
                        // Step 6 prints nothing, but the loop still waits for a line, and that
                        // line triggers the save below.
                        case 6:
                            break;
                    }
                }

                //Input stuff
                // End of input is taken as q: an addition is cancelled, then the program quits.
                string Inputed = Console.ReadLine() ?? "q";
                string lowererIn = Inputed.ToLower();

                //If in regular mode
                if (arc == "base")
                {
                    if (lowererIn == "q" || lowererIn == "quit")
                    {
                        Console.WriteLine ("for you for using the CreachoPedia, please come again!!!!");
                        return;
                    }
                    else if (creachers.ContainsKey (Inputed))
                    {
                        creachers[Inputed].Introduce();
                        creachers[Inputed].Step();
                    }
                    else if (lowererIn == "heenlo!" || lowererIn == "henlo" || lowererIn == "heenlo" || lowererIn == "henlo!")
                    {
                        Console.WriteLine ("Well heenlo to you too! 0u0");
                    }
                    else if (Inputed == "*pats*")
                    {
                        Console.WriteLine ("Oh! Thank you!");
                    }
                    else if (lowererIn == "a" || lowererIn == "add")
                    {
                        arc = "add";
                    }
                    else 
                    {
                        Console.WriteLine ($"I don't know what {Inputed} is! What on boo Earth?!!?!?!?");
                    }
                }
                else if (arc == "add")
                {
                    // These checks run before the step handlers, so x and q can never be stored as
                    // an answer. At step 1, x goes to step 0, whose prompt asks for enter.
                    if (lowererIn == "x" && incarc > 0)
                    {
                        incarc -= 1;
                    }
                    else if (lowererIn == "q")
                    {
                        arc = "base";
                        incarc = 1;
                    }
                    else if (incarc == 0)
                    {
                        arc = "base";
                        incarc = 1;
                    }
                    else if (incarc == 1)
                    {
                        // Arguments is rebuilt only here, so going back through steps 2 to 5
                        // overwrites the earlier answers in place.
                        Arguments = new Dictionary<string, string>();
                        // The pattern is not anchored, so it passes when any run of three or more
                        // characters starts on a non-space, continues with letters, hyphens or
                        // spaces, and does not end on a space. "Cat" passes, "Al" fails, and
                        // "a1bc" passes on "1bc".
                        Regex regex = new Regex(@"[^ ][A-Za-z\- ]{2,}(?<! )");
                        if (creachers.ContainsKey (Inputed)) {Console.WriteLine ($"Sorry, {Inputed} is already in the CreachoPedia, please try another name.");}
                        else if (regex.Match(Inputed).Success)   {Arguments.Add ("name", Inputed); incarc += 1;}
                        else {Console.WriteLine("Sorry, this name is invalid, please try again.");}
                    }
                    else if (incarc == 2)
                    {
                        if (int.TryParse (Inputed, out int number))   
                        {
                            // The raw text is kept and parsed again at step 6; negative numbers
                            // are accepted.
                            Arguments["footsies"] = Inputed;
                            if (number > 4) {Console.WriteLine ("That's a lot of footsies!!!! 0u0");}
                            // In C#, -3 % 2 is -1, so only positive odd counts print this; 5
                            // prints both remarks.
                            if (number%2 == 1) {Console.WriteLine ("An odd number of footsies? What a strange creacher!");}
                            incarc += 1;
                        }
                        else 
                        {
                            Console.WriteLine ("Sorry, this is not a number!");
                        }
                    }
                    else if (incarc == 3)
                    {
                        // Any line is accepted here, including an empty one, and it becomes the
                        // type text "creacher of the " plus the biome.
                        Arguments["biome"] = lowererIn;
                        incarc += 1;
                    }
                    else if (incarc == 4)
                    {
                        Regex regex = new Regex (@"^[nwshfli]$");
                        // This test checks the input as typed, so "W" is rejected, while step 5
                        // tests the lowered input.
                        if (regex.Match (Inputed).Success)
                        {
                            Arguments["locomethod"] = Inputed;
                            incarc += 1;
                        }
                        else {Console.WriteLine ("Sorry, this type is invalid, please try again.");}
                    }
                    else if (incarc == 5)
                    {
                        Regex regex = new Regex (@"^[abv]$");
                        if (regex.Match (lowererIn).Success)   
                        {
                            Arguments["surfacerel"] = lowererIn;
                            incarc += 1;
                        }
                        else {Console.WriteLine ("Sorry, this surface relation did not match one of the three listed above. Please try again.");}
                    }
                    else if (incarc == 6)
                    {
                        Console.WriteLine ("test0");
                        // int.Parse cannot fail here, because step 2 only stored text that
                        // TryParse accepted. A letter such as "f" becomes "Flier" through
                        // rCreacher and then the enum value.
                        Creacher newCreacher = new Creacher (Arguments["name"], int.Parse(Arguments["footsies"]), Arguments["biome"], (Locomotion)Enum.Parse(typeof(Locomotion), rCreacher[Arguments["locomethod"]]), (SurfaceRel)Enum.Parse(typeof(SurfaceRel), rCreacher[Arguments["surfacerel"]]));
                        // Step 1 refuses names already stored, so Add does not throw here.
                        creachers.Add (Arguments["name"], newCreacher);
                        // The whole dictionary is saved over the file, so each addition persists
                        // immediately.
                        File.WriteAllText ("creachopedia.json", JsonConvert.SerializeObject (creachers, Formatting.Indented));
                        Console.WriteLine ("Creacher adde! 0u0");
                        arc = "base";
                        incarc = 1;
                    }
                }
                Console.WriteLine ("");
                // Pauses half a second after every round before the next prompt.
                Thread.Sleep (500);
            }
        }
    }
}
