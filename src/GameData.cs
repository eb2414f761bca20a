/*
 * Supplies the ranking items as static lists, one per method, each a set of DateOption entries
 * pairing a name with the integer value a round ranks. Each method builds a new list and new
 * entries on every call, so a caller may reorder, filter or flag its copy without touching what
 * another call returns. The class keeps no state. Seven lists hold years, two hold country figures
 * and two hold speeds.
 */
using System.Collections.Generic;

/// <summary>
/// The items of the ranking rounds, one list per category: a name and the value that is ranked.
/// </summary>
public class GameData
{
    /// <summary>
    /// One rankable item; its fields are public and can be changed after construction.
    /// </summary>
    public class DateOption
    {
        /// <summary>
        /// Stored exactly as given, including non-ASCII letters such as the ë in Citroën.
        /// </summary>
        public string name;
        /// <summary>
        /// The ranked value: a year, or for the country and speed lists a count, km² or km/h.
        /// </summary>
        public int year;
        /// <summary>
        /// Data leaves difficult items out of every round.
        /// </summary>
        public bool difficult = false;

        /// <summary>
        /// Only the name and the value are set here. difficult keeps its default of false, and no
        /// list below changes it, so every item built here starts as not difficult.
        /// </summary>
        public DateOption(string name, int year)
        {
            this.name = name;
            // The value is an int, so it must stay below 2,147,483,647. The largest value below,
            // India's 1,428,600,000 inhabitants, uses about two thirds of that range.
            this.year = year;
        }
    }

    /// <summary>
    /// Year of birth.
    /// </summary>
    public static List<DateOption> GetPeopleList()
    {
        // 28 people, written in rising order of birth year from 1451 to 1987.
        List<DateOption> list = new List<DateOption>();
        // 1451 and 1452 differ by one year, as do Napoleon's 1769 and Beethoven's 1770.
        list.Add(new DateOption("Christopher Columbus", 1451));
        list.Add(new DateOption("Leonardo da Vinci", 1452));
        // Galilei and Shakespeare share 1564, so a round drawing both holds two equal values.
        list.Add(new DateOption("Galileo Galilei", 1564));
        list.Add(new DateOption("William Shakespeare", 1564));
        list.Add(new DateOption("Isaac Newton", 1643));
        list.Add(new DateOption("Wolfgang Amadeus Mozart", 1756));
        list.Add(new DateOption("Napoleon Bonaparte", 1769));
        list.Add(new DateOption("Ludwig van Beethoven", 1770));
        // Lincoln and Darwin share 1809, another tie.
        list.Add(new DateOption("Abraham Lincoln", 1809));
        list.Add(new DateOption("Charles Darwin", 1809));
        list.Add(new DateOption("Marie Curie", 1867));
        list.Add(new DateOption("Mahatma Gandhi", 1869));
        list.Add(new DateOption("Winston Churchill", 1874));
        list.Add(new DateOption("Albert Einstein", 1879));
        list.Add(new DateOption("Pablo Picasso", 1881));
        list.Add(new DateOption("Charlie Chaplin", 1889));
        list.Add(new DateOption("Walt Disney", 1901));
        list.Add(new DateOption("Nelson Mandela", 1918));
        list.Add(new DateOption("Marilyn Monroe", 1926));
        list.Add(new DateOption("Martin Luther King Jr.", 1929));
        list.Add(new DateOption("Elvis Presley", 1935));
        list.Add(new DateOption("John Lennon", 1940));
        list.Add(new DateOption("Muhammad Ali", 1942));
        list.Add(new DateOption("Bill Gates", 1955));
        list.Add(new DateOption("Michael Jackson", 1958));
        list.Add(new DateOption("Barack Obama", 1961));
        list.Add(new DateOption("Mark Zuckerberg", 1984));
        list.Add(new DateOption("Lionel Messi", 1987));
        return list;
    }

    /// <summary>
    /// Year of founding.
    /// </summary>
    public static List<DateOption> GetCompanyList()
    {
        // 27 companies in rising order of founding year, 1865 to 2004, with no two sharing a year.
        List<DateOption> list = new List<DateOption>();
        list.Add(new DateOption("Nokia", 1865));
        list.Add(new DateOption("Nintendo", 1889));
        list.Add(new DateOption("Coca-Cola", 1892));
        list.Add(new DateOption("Ford", 1903));
        list.Add(new DateOption("Rolex", 1905));
        list.Add(new DateOption("IBM", 1911));
        list.Add(new DateOption("BMW", 1916));
        list.Add(new DateOption("Disney", 1923));
        list.Add(new DateOption("LEGO", 1932));
        // Toyota, Samsung, Ferrari and McDonald's fall in four consecutive years, 1937 to 1940.
        list.Add(new DateOption("Toyota", 1937));
        list.Add(new DateOption("Samsung", 1938));
        list.Add(new DateOption("Ferrari", 1939));
        list.Add(new DateOption("McDonald's", 1940));
        list.Add(new DateOption("IKEA", 1943));
        list.Add(new DateOption("Sony", 1946));
        list.Add(new DateOption("Adidas", 1949));
        list.Add(new DateOption("Walmart", 1962));
        list.Add(new DateOption("Nike", 1964));
        list.Add(new DateOption("Intel", 1968));
        list.Add(new DateOption("Starbucks", 1971));
        list.Add(new DateOption("Microsoft", 1975));
        list.Add(new DateOption("Apple", 1976));
        list.Add(new DateOption("Amazon", 1994));
        list.Add(new DateOption("Netflix", 1997));
        list.Add(new DateOption("Google", 1998));
        list.Add(new DateOption("Tesla", 2003));
        list.Add(new DateOption("Facebook", 2004));
        return list;
    }

    /// <summary>
    /// Year of release.
    /// </summary>
    public static List<DateOption> GetMovieList()
    {
        // 29 films in rising order of year, 1939 to 2013.
        List<DateOption> list = new List<DateOption>();
        list.Add(new DateOption("Gone with the Wind", 1939));
        list.Add(new DateOption("Casablanca", 1942));
        list.Add(new DateOption("Psycho", 1960));
        list.Add(new DateOption("The Godfather", 1972));
        list.Add(new DateOption("Jaws", 1975));
        list.Add(new DateOption("Star Wars", 1977));
        list.Add(new DateOption("The Shining", 1980));
        list.Add(new DateOption("E.T. the Extra-Terrestrial", 1982));
        list.Add(new DateOption("Ghostbusters", 1984));
        list.Add(new DateOption("Back to the Future", 1985));
        list.Add(new DateOption("Home Alone", 1990));
        list.Add(new DateOption("Terminator 2: Judgment Day", 1991));
        list.Add(new DateOption("Jurassic Park", 1993));
        // Forrest Gump and The Lion King share 1994. The Matrix and The Green Mile share 1999,
        // Gladiator and Requiem for a Dream share 2000, and Avatar and Zombieland share 2009.
        list.Add(new DateOption("Forrest Gump", 1994));
        list.Add(new DateOption("The Lion King", 1994));
        list.Add(new DateOption("Toy Story", 1995));
        list.Add(new DateOption("Titanic", 1997));
        list.Add(new DateOption("The Truman Show", 1998));
        list.Add(new DateOption("The Matrix", 1999));
        list.Add(new DateOption("The Green Mile", 1999));
        list.Add(new DateOption("Gladiator", 2000));
        list.Add(new DateOption("Requiem for a Dream", 2000));
        list.Add(new DateOption("Shrek", 2001));
        list.Add(new DateOption("Finding Nemo", 2003));
        list.Add(new DateOption("The Dark Knight", 2008));
        list.Add(new DateOption("Avatar", 2009));
        list.Add(new DateOption("Zombieland", 2009));
        list.Add(new DateOption("Inception", 2010));
        list.Add(new DateOption("Frozen", 2013));
        return list;
    }

    /// <summary>
    /// Year of first publication.
    /// </summary>
    public static List<DateOption> GetBookDateList()
    {
        // 25 books in rising order of year, 1605 to 2008, each year different.
        List<DateOption> list = new List<DateOption>();
        list.Add(new DateOption("Don Quixote", 1605));
        list.Add(new DateOption("Robinson Crusoe", 1719));
        list.Add(new DateOption("Gulliver's Travels", 1726));
        list.Add(new DateOption("Pride and Prejudice", 1813));
        list.Add(new DateOption("Frankenstein", 1818));
        list.Add(new DateOption("Oliver Twist", 1838));
        list.Add(new DateOption("Moby-Dick", 1851));
        list.Add(new DateOption("A Tale of Two Cities", 1859));
        list.Add(new DateOption("Alice's Adventures in Wonderland", 1865));
        list.Add(new DateOption("War and Peace", 1869));
        list.Add(new DateOption("Adventures of Huckleberry Finn", 1884));
        list.Add(new DateOption("Dracula", 1897));
        list.Add(new DateOption("The Great Gatsby", 1925));
        list.Add(new DateOption("Brave New World", 1932));
        list.Add(new DateOption("The Hobbit", 1937));
        list.Add(new DateOption("Nineteen Eighty-Four", 1949));
        list.Add(new DateOption("The Catcher in the Rye", 1951));
        list.Add(new DateOption("The Lord of the Rings", 1954));
        list.Add(new DateOption("To Kill a Mockingbird", 1960));
        list.Add(new DateOption("One Hundred Years of Solitude", 1967));
        list.Add(new DateOption("The Hitchhiker's Guide to the Galaxy", 1979));
        list.Add(new DateOption("The Alchemist", 1988));
        list.Add(new DateOption("Harry Potter and the Philosopher's Stone", 1997));
        list.Add(new DateOption("The Da Vinci Code", 2003));
        list.Add(new DateOption("The Hunger Games", 2008));
        return list;
    }

    /// <summary>
    /// Year of invention.
    /// </summary>
    public static List<DateOption> GetInventionsList()
    {
        // 23 inventions in rising order of year, 1440 to 2007, each year different.
        List<DateOption> list = new List<DateOption>();
        list.Add(new DateOption("Printing press", 1440));
        list.Add(new DateOption("Microscope", 1590));
        list.Add(new DateOption("Telescope", 1608));
        list.Add(new DateOption("Steam engine", 1712));
        list.Add(new DateOption("Hot air balloon", 1783));
        list.Add(new DateOption("Battery", 1800));
        list.Add(new DateOption("Steam locomotive", 1804));
        list.Add(new DateOption("Bicycle", 1817));
        list.Add(new DateOption("Photograph", 1826));
        list.Add(new DateOption("Telegraph", 1837));
        list.Add(new DateOption("Dynamite", 1867));
        // Telephone and phonograph are one year apart, 1876 and 1877.
        list.Add(new DateOption("Telephone", 1876));
        list.Add(new DateOption("Phonograph", 1877));
        list.Add(new DateOption("Light bulb", 1879));
        list.Add(new DateOption("Automobile", 1886));
        list.Add(new DateOption("Airplane", 1903));
        list.Add(new DateOption("Television", 1927));
        list.Add(new DateOption("Penicillin", 1928));
        list.Add(new DateOption("Jet engine", 1937));
        list.Add(new DateOption("Transistor", 1947));
        list.Add(new DateOption("Laser", 1960));
        list.Add(new DateOption("World Wide Web", 1989));
        list.Add(new DateOption("iPhone", 2007));
        return list;
    }

    /// <summary>
    /// Year of the first model.
    /// </summary>
    public static List<DateOption> GetCarsList()
    {
        // 24 cars in rising order of first-model year, 1908 to 2012.
        List<DateOption> list = new List<DateOption>();
        // Ford Model T, Citroën 2CV, Fiat 500, Ferrari F40, Toyota Prius and Bugatti Veyron appear
        // again in GetCarsSpeedList, as separate entries with speeds instead of years.
        list.Add(new DateOption("Ford Model T", 1908));
        list.Add(new DateOption("Volkswagen Beetle", 1938));
        // Citroën 2CV and Land Rover share 1948; Porsche 911 and Ford Mustang share 1964.
        list.Add(new DateOption("Citroën 2CV", 1948));
        list.Add(new DateOption("Land Rover", 1948));
        list.Add(new DateOption("Toyota Land Cruiser", 1951));
        list.Add(new DateOption("Chevrolet Corvette", 1953));
        list.Add(new DateOption("Mercedes-Benz 300 SL", 1954));
        list.Add(new DateOption("Fiat 500", 1957));
        list.Add(new DateOption("Mini", 1959));
        list.Add(new DateOption("Jaguar E-Type", 1961));
        list.Add(new DateOption("Porsche 911", 1964));
        list.Add(new DateOption("Ford Mustang", 1964));
        list.Add(new DateOption("Toyota Corolla", 1966));
        list.Add(new DateOption("Range Rover", 1970));
        list.Add(new DateOption("Honda Civic", 1972));
        list.Add(new DateOption("Volkswagen Golf", 1974));
        list.Add(new DateOption("BMW 3 Series", 1975));
        list.Add(new DateOption("Audi Quattro", 1980));
        list.Add(new DateOption("DeLorean DMC-12", 1981));
        list.Add(new DateOption("Ferrari F40", 1987));
        list.Add(new DateOption("Mazda MX-5", 1989));
        list.Add(new DateOption("Toyota Prius", 1997));
        list.Add(new DateOption("Bugatti Veyron", 2005));
        list.Add(new DateOption("Tesla Model S", 2012));
        return list;
    }

    /// <summary>
    /// Year of the first flight.
    /// </summary>
    public static List<DateOption> GetPlanesList()
    {
        // 23 aircraft in rising order of first-flight year, 1903 to 2013.
        List<DateOption> list = new List<DateOption>();
        list.Add(new DateOption("Wright Flyer", 1903));
        list.Add(new DateOption("Spirit of St. Louis", 1927));
        list.Add(new DateOption("Douglas DC-3", 1935));
        list.Add(new DateOption("Supermarine Spitfire", 1936));
        list.Add(new DateOption("Bell X-1", 1946));
        list.Add(new DateOption("Boeing B-52", 1952));
        list.Add(new DateOption("Lockheed C-130 Hercules", 1954));
        list.Add(new DateOption("Cessna 172", 1955));
        list.Add(new DateOption("Boeing 707", 1957));
        list.Add(new DateOption("Learjet 23", 1963));
        list.Add(new DateOption("Lockheed SR-71 Blackbird", 1964));
        list.Add(new DateOption("Boeing 737", 1967));
        // Boeing 747 and Concorde share 1969, the only tie in this list.
        list.Add(new DateOption("Boeing 747", 1969));
        list.Add(new DateOption("Concorde", 1969));
        list.Add(new DateOption("Airbus A300", 1972));
        list.Add(new DateOption("F-16 Fighting Falcon", 1974));
        list.Add(new DateOption("Airbus A320", 1987));
        list.Add(new DateOption("Antonov An-225", 1988));
        list.Add(new DateOption("Boeing 777", 1994));
        list.Add(new DateOption("F-22 Raptor", 1997));
        list.Add(new DateOption("Airbus A380", 2005));
        list.Add(new DateOption("Boeing 787 Dreamliner", 2009));
        list.Add(new DateOption("Airbus A350", 2013));
        return list;
    }

    /// <summary>
    /// Inhabitants, estimates of 2023.
    /// </summary>
    public static List<DateOption> GetCountryPopulationList()
    {
        // 31 countries whose values are head counts rather than years, from 34,000 for San Marino
        // to 1,428,600,000 for India, a spread of about 42,000 to one.
        List<DateOption> list = new List<DateOption>();
        // India and China differ by 2,900,000, about 0.2 percent of either.
        list.Add(new DateOption("India", 1428600000));
        list.Add(new DateOption("China", 1425700000));
        list.Add(new DateOption("United States", 339900000));
        list.Add(new DateOption("Indonesia", 277500000));
        list.Add(new DateOption("Pakistan", 240500000));
        list.Add(new DateOption("Nigeria", 223800000));
        list.Add(new DateOption("Brazil", 216400000));
        list.Add(new DateOption("Russia", 144400000));
        list.Add(new DateOption("Mexico", 128500000));
        list.Add(new DateOption("Japan", 123300000));
        list.Add(new DateOption("Egypt", 112700000));
        list.Add(new DateOption("Germany", 83300000));
        list.Add(new DateOption("Turkey", 85300000));
        list.Add(new DateOption("France", 68000000));
        list.Add(new DateOption("United Kingdom", 67700000));
        list.Add(new DateOption("Italy", 58900000));
        list.Add(new DateOption("Spain", 48300000));
        list.Add(new DateOption("Canada", 40100000));
        list.Add(new DateOption("Poland", 37600000));
        list.Add(new DateOption("Australia", 26600000));
        list.Add(new DateOption("Netherlands", 17900000));
        list.Add(new DateOption("Belgium", 11800000));
        list.Add(new DateOption("Sweden", 10500000));
        list.Add(new DateOption("Switzerland", 8800000));
        // From Norway's 5,500,000 on, the values are small: six are under one million, and
        // Monaco's 36,000 and San Marino's 34,000 differ by only 2,000.
        list.Add(new DateOption("Norway", 5500000));
        list.Add(new DateOption("Iceland", 390000));
        list.Add(new DateOption("Malta", 540000));
        list.Add(new DateOption("Luxembourg", 660000));
        list.Add(new DateOption("Liechtenstein", 40000));
        list.Add(new DateOption("Monaco", 36000));
        list.Add(new DateOption("San Marino", 34000));
        return list;
    }

    /// <summary>
    /// Area in km².
    /// </summary>
    public static List<DateOption> GetCountrySizeList()
    {
        // 33 countries in falling order of area, from 17,098,246 for Russia to 2 for Monaco.
        List<DateOption> list = new List<DateOption>();
        // 25 of these 33 names also appear in GetCountryPopulationList. Each list builds its own
        // entries, so the same country carries a different value in each.
        list.Add(new DateOption("Russia", 17098246));
        // Canada, the United States and China lie within 400,000 km² of each other.
        list.Add(new DateOption("Canada", 9984670));
        list.Add(new DateOption("United States", 9833520));
        list.Add(new DateOption("China", 9596961));
        list.Add(new DateOption("Brazil", 8515767));
        list.Add(new DateOption("Australia", 7692024));
        list.Add(new DateOption("India", 3287263));
        list.Add(new DateOption("Argentina", 2780400));
        list.Add(new DateOption("Kazakhstan", 2724900));
        list.Add(new DateOption("Algeria", 2381741));
        list.Add(new DateOption("Mexico", 1964375));
        list.Add(new DateOption("Egypt", 1002450));
        list.Add(new DateOption("France", 643801));
        list.Add(new DateOption("Spain", 505990));
        list.Add(new DateOption("Sweden", 450295));
        list.Add(new DateOption("Japan", 377975));
        list.Add(new DateOption("Germany", 357588));
        list.Add(new DateOption("Norway", 323802));
        list.Add(new DateOption("Italy", 301340));
        list.Add(new DateOption("United Kingdom", 242495));
        list.Add(new DateOption("Greece", 131957));
        list.Add(new DateOption("Portugal", 92212));
        list.Add(new DateOption("Austria", 83879));
        list.Add(new DateOption("Ireland", 70273));
        list.Add(new DateOption("Denmark", 42933));
        list.Add(new DateOption("Netherlands", 41850));
        list.Add(new DateOption("Switzerland", 41285));
        list.Add(new DateOption("Belgium", 30689));
        list.Add(new DateOption("Luxembourg", 2586));
        list.Add(new DateOption("Malta", 316));
        list.Add(new DateOption("Liechtenstein", 160));
        list.Add(new DateOption("San Marino", 61));
        list.Add(new DateOption("Monaco", 2));
        return list;
    }

    /// <summary>
    /// Top speed in km/h.
    /// </summary>
    public static List<DateOption> GetAnimalsList()
    {
        // 23 animals in falling order of top speed, from 389 down to 14.
        List<DateOption> list = new List<DateOption>();
        list.Add(new DateOption("Peregrine falcon", 389));
        list.Add(new DateOption("Golden eagle", 320));
        list.Add(new DateOption("Cheetah", 112));
        // Several speeds tie: 88 for pronghorn and springbok, 80 for lion and wildebeest, 72 for
        // brown hare and greyhound, and 65 for zebra and coyote.
        list.Add(new DateOption("Pronghorn", 88));
        list.Add(new DateOption("Springbok", 88));
        list.Add(new DateOption("Lion", 80));
        list.Add(new DateOption("Wildebeest", 80));
        list.Add(new DateOption("Brown hare", 72));
        list.Add(new DateOption("Greyhound", 72));
        list.Add(new DateOption("Kangaroo", 71));
        list.Add(new DateOption("Ostrich", 70));
        list.Add(new DateOption("Zebra", 65));
        list.Add(new DateOption("Coyote", 65));
        list.Add(new DateOption("Giraffe", 60));
        list.Add(new DateOption("Grizzly bear", 56));
        list.Add(new DateOption("House cat", 48));
        list.Add(new DateOption("Human", 45));
        list.Add(new DateOption("African elephant", 40));
        list.Add(new DateOption("Hippopotamus", 30));
        list.Add(new DateOption("Black mamba", 20));
        list.Add(new DateOption("Squirrel", 19));
        list.Add(new DateOption("Domestic pig", 17));
        list.Add(new DateOption("Chicken", 14));
        return list;
    }

    /// <summary>
    /// Top speed in km/h.
    /// </summary>
    public static List<DateOption> GetCarsSpeedList()
    {
        // 22 cars in falling order of top speed, from 447 down to 72, with no ties.
        List<DateOption> list = new List<DateOption>();
        list.Add(new DateOption("Koenigsegg Agera RS", 447));
        list.Add(new DateOption("Hennessey Venom GT", 435));
        list.Add(new DateOption("Bugatti Chiron", 420));
        list.Add(new DateOption("Rimac Nevera", 412));
        list.Add(new DateOption("Bugatti Veyron", 407));
        list.Add(new DateOption("McLaren F1", 386));
        list.Add(new DateOption("Ferrari LaFerrari", 350));
        list.Add(new DateOption("Ford GT", 348));
        list.Add(new DateOption("Porsche 918 Spyder", 345));
        list.Add(new DateOption("Mercedes-Benz SLR McLaren", 334));
        list.Add(new DateOption("Ferrari F40", 324));
        list.Add(new DateOption("Tesla Model S Plaid", 322));
        list.Add(new DateOption("Porsche 959", 317));
        list.Add(new DateOption("Nissan GT-R", 315));
        list.Add(new DateOption("BMW M5", 250));
        list.Add(new DateOption("Volkswagen Golf GTI", 246));
        list.Add(new DateOption("Toyota Prius", 180));
        list.Add(new DateOption("Fiat 500", 160));
        list.Add(new DateOption("Smart Fortwo", 145));
        // Mini (1959) at 116 and Citroën 2CV at 115 differ by 1, the closest pair in this list.
        list.Add(new DateOption("Mini (1959)", 116));
        list.Add(new DateOption("Citroën 2CV", 115));
        list.Add(new DateOption("Ford Model T", 72));
        return list;
    }
}
