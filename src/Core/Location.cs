/*
 * Data shape for one place of the city list and its display label. ToString shows District alone
 * when City is empty or equal to it. For example, City A with District A gives "A", and City A
 * with District B gives "A B".
 */
namespace DesktopiCalendar.Core
{
    /// <summary>One place of Resources/cn.cities.json; ID is the weather service's city id.</summary>
    public class Location
    {
        public long ID { get; set; }
        public string Country { get; set; }
        /// <summary>
        /// Initialised so readers can reach City and District without a null check, unless a null
        /// is assigned later.
        /// </summary>
        public AddressComponent AddressComponent { get; set; } = new AddressComponent();
        public Coord Coord { get; set; } = new Coord();

        public override string ToString()
        {
            return AddressComponent.City == AddressComponent.District || string.IsNullOrEmpty(AddressComponent.City)
                ? AddressComponent.District : AddressComponent.City + " " + AddressComponent.District;
        }
    }

    public class AddressComponent
    {
        public string Province { get; set; }
        public string City { get; set; }
        public string District { get; set; }
        public string Street { get; set; }
    }

    public class Coord
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
