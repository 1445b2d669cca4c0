/*
 * Integer codes for building kinds, running from 1 to 10 with no 0; as const fields, their values
 * are copied into each caller at compile time.
 */
namespace Store {
    public class BuildingType
    {
        public const int Headquarter = 1;
        public const int Garage = 2;
        public const int Dispatcher = 3;
        public const int Training = 4;
        public const int Service = 5;
        public const int FuelStation = 6;
        public const int Partnership = 7;
        public const int Warehouse = 8;
        public const int Accountancy = 9;
        public const int CoffeHouse = 10;
    }
}
