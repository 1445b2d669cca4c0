/*
 * Labels each building on the company map with its localized name and the player's level in it,
 * shown as the level label, a colon, the level and a fixed maximum. translate finds each building
 * in User.building by its building_type code. There is no Start here, so the captions change only
 * when translate is called. The whole body sits in one try block whose catch does nothing, so an
 * exception ends the method silently.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class langCompanyMap : MonoBehaviour {
    #region Labels

        public Text
            gasStation,
            accountancy,
            warehouse,
            garage,
            partnership,
            headqarter,
            dispatch,
            service,
            tavern,
            gasStationLevel,
            accountancyLevel,
            warehouseLevel,
            garageLevel,
            partnershipLevel,
            headqarterLevel,
            dispatchLevel,
            serviceLevel,
            tavernLevel;

    #endregion
    public void translate()
    {
        // The steps run in order, so an exception on one building leaves every later name and
        // level caption unchanged.
        try{
            gasStation.text                  = labels.gas_station.ToString();
            // List.Find returns the first building whose building_type is 6. Its level is followed
            // by the fixed maximum, so level 3 shows as "3/5" after the level label.
            gasStationLevel.text             = labels.level + ": " + User.building.Find(CompanyBuildings => CompanyBuildings.building_type == 6).level + "/5";

            accountancy.text                 = labels.accountancy.ToString();
            accountancyLevel.text            = labels.level + ": " + User.building.Find(CompanyBuildings => CompanyBuildings.building_type == 9).level + "/5";

            warehouse.text                   = labels.warehouse.ToString();
            warehouseLevel.text              = labels.level + ": " + User.building.Find(CompanyBuildings => CompanyBuildings.building_type == 8).level + "/5";

            garage.text                      = labels.garage.ToString();
            // The garage is the only building shown with a maximum of 10 rather than 5.
            garageLevel.text                 = labels.level + ": " + User.building.Find(CompanyBuildings => CompanyBuildings.building_type == 2).level + "/10";

            partnership.text                 = labels.partnership.ToString();
            partnershipLevel.text            = labels.level + ": " + User.building.Find(CompanyBuildings => CompanyBuildings.building_type == 7).level + "/5";

            headqarter.text                  = labels.headquarter.ToString();
            headqarterLevel.text             = labels.level + ": " + User.building.Find(CompanyBuildings => CompanyBuildings.building_type == 1).level + "/5";

            dispatch.text                    = labels.dispatcher.ToString();
            dispatchLevel.text               = labels.level + ": " + User.building.Find(CompanyBuildings => CompanyBuildings.building_type == 3).level + "/5";

            service.text                     = labels.service.ToString();
            serviceLevel.text                = labels.level + ": " + User.building.Find(CompanyBuildings => CompanyBuildings.building_type == 5).level + "/5";

            // The tavern slot shows the coffe_house label and reads building_type 10.
            tavern.text                      = labels.coffe_house.ToString();
            tavernLevel.text                 = labels.level + ": " + User.building.Find(CompanyBuildings => CompanyBuildings.building_type == 10).level + "/5";
        } catch(Exception e){}
    }
}
