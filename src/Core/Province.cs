using System.Collections.Generic;

namespace DesktopiCalendar.Core
{
    /// <summary>A province node of the location tree: its name and its places.</summary>
    public class Province
    {
        public Province(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public List<Location> Locations { get; } = new List<Location>();

        public void InsertLocation(Location location)
        {
            Locations.Add(location);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
