/*
 * Holds a creacher's name, footsie count and type text, and prints its introduction and stepping
 * lines to the console. The count sits in a private property that Json.NET reads and writes, while
 * the public footsies property only reads it. Four subclasses pass fixed arguments to the base
 * constructor and then replace the type text it built.
 */
using Newtonsoft.Json;
using System;

namespace creachopedia
{
    internal class Creacher
    {

        public string name { get; set; }
        /// <summary>
        /// JsonProperty lets Json.NET store and restore this private value, and it is the only
        /// backing store for footsies.
        /// </summary>
        [JsonProperty] private int _footsies { get; set; }
        /// <summary>
        /// Ignored so the count is written once, under _footsies; the setter prints a complaint and
        /// drops the value, so assigning to footsies leaves the count unchanged.
        /// </summary>
        [JsonIgnore]
        public int footsies 
        { 
            get
            {
                return _footsies;
            }
            set
            {
                Console.WriteLine("What do you think you're doing?! 0uo Leave those footsies alone!!!");
            }
        }

        private Locomotion locoStyle { get; set; }
        private SurfaceRel height { get; set; }

        /// <summary>
        /// A public field, so Json.NET writes it next to name; the constructor replaces this
        /// default.
        /// </summary>
        public string type = "simple creacher";

        public Creacher (string name, int footsyCount = 4, string biome = "land", Locomotion locoStyle = Locomotion.Walker, SurfaceRel height = SurfaceRel.At)
        {
            this.name = name;
            this._footsies = footsyCount;
            // For example, biome "sky" gives "creacher of the sky".
            this.type = "creacher of the " + biome;
            this.locoStyle = locoStyle;
            this.height = height;
        }

        public void Introduce()
        {
            Console.WriteLine($"Hello, my name is... {name}. I am a {type}, and I have {footsies} footsies.");
        }

        public void Step()
        {
            // Negative counts fall to the last branch along with counts above one, so 4 or -2 both
            // print the stepping line.
            if (footsies == 0)
            {
                Console.WriteLine ("I cannot stip or step! I have 0 footsies! I am however quite powerful in my own way 0u0");
                Console.WriteLine ("Silly creacher...");
            }
            else if (footsies == 1)
            {
                Console.WriteLine ("The " + name + " only has 1 footsie, but it does its best.");
            }
            else
            {
                Console.WriteLine ("The " + name + " steps, and rather well I might add.");
            }
        }
    }
    
    internal class GroundCreacher : Creacher
    {
        /// <summary>
        /// The base call sets type to "creacher of the land" from its fixed biome, and the body
        /// then overwrites it, as each sibling below does with its own text.
        /// </summary>
        public GroundCreacher(string name, int footsyCount) : base(name, footsyCount, "land", Locomotion.Walker, SurfaceRel.At)
        {
            this.type = "creacher of the land";
        }
    }

    internal class AirCreacher : Creacher
    {
        public AirCreacher(string name, int footsyCount) : base(name, footsyCount, "land", Locomotion.Walker, SurfaceRel.At)
        {
            this.type = "creacher of the sky";
        }
    }

    internal class WaterCreacher : Creacher 
    {
        public WaterCreacher(string name, int footsyCount) : base(name, footsyCount, "land", Locomotion.Walker, SurfaceRel.At)
        {
            this.type = "creacher of the water";
        }
    }

    internal class UndergroundCreacher : Creacher
    {
        public UndergroundCreacher(string name, int footsyCount) : base(name, footsyCount, "land", Locomotion.Walker, SurfaceRel.At)
        {
            this.type = "creacher that lives underground";
        }
    }
}
