/*
 * Fills the game's English display text and unit captions into shared static members of the labels
 * type, and sets three start-screen button captions through the lb instance. applyStartLang fills
 * every text through applyLabels and then sets the buttons. applyGameLang first picks the metric
 * or imperial unit and currency strings from _ENV.metric through applyUnit, and then fills every
 * text. That order matters because the two bank strings copy labels.currency into themselves when
 * they are assigned. Nothing is returned: the results stay in labels for other code to read, and
 * indexed writes need the labels arrays to exist already with enough slots.
 */
using UnityEngine;

/// <summary>
/// As a MonoBehaviour it lives on a Unity GameObject. It defines no Unity callbacks such as Start
/// or Update, so its text is filled only when another caller invokes one of its public methods.
/// </summary>
public class enLang : MonoBehaviour
{
    /// <summary>
    /// Set through the Unity inspector, since Unity serializes public fields. Only applyStartLang
    /// uses it, to set the text of three button members. If it is unassigned, applyStartLang throws
    /// a NullReferenceException, but only after applyLabels has already written all the shared
    /// text.
    /// </summary>
    public labels lb;

    /// <summary>
    /// Prepares the start screen. It never calls applyUnit, so the unit and currency fields keep
    /// whatever they held before. The bank strings are then built from that earlier currency. If
    /// currency is still null, C# string concatenation treats it as empty, and bank_info reads
    /// "maximum %MONEY%  for a period" with two spaces.
    /// </summary>
    public void applyStartLang()
    {
        applyLabels();
        // These captions go to members of the lb instance, not to static labels fields, so they
        // reach only the objects this component references. They are hardcoded here: "NEW ACCOUNT"
        // is a separate literal and is not read from labels.create_new.
        lb.LOGIN_BUTTON.text = "LOGIN";
        lb.JOIN_BUTTON.text = "NEW ACCOUNT";
        lb.ABOUT_BUTTON.text = "About";
    }

    /// <summary>
    /// Prepares the game screens. applyUnit must run before applyLabels. If the order were
    /// reversed, and metric is true while currency still held "USD", bank_daily_rate would be built
    /// as "Installment: %MONEY% USD/day" even though currency itself ends up as "EUR".
    /// </summary>
    public void applyGameLang()
    {
        applyUnit();
        applyLabels();
    }

    /// <summary>
    /// Chooses one of two fixed caption sets. Both branches assign all seven fields, so afterwards
    /// each holds a defined value whatever it held before. Only the caption strings change; no
    /// quantity is converted here.
    /// </summary>
    void applyUnit()
    {
        // _ENV.metric is read once per call. If it changes later, these fields and the two bank
        // strings keep the old choice until applyGameLang runs again.
        if (_ENV.metric)
        {
            labels.dUnit = "km";
            labels.sUnit = "km/h";
            labels.lUnit = "L";
            labels.tUnit = "T";
            labels.vUnit = "m3";
            // The two consumption units run in opposite directions. A larger L/100KM figure means
            // more fuel used, while a larger MPG figure means less, so swapping the caption alone
            // does not make one number correct under both.
            labels.consUnit = "L/100KM";
            // The currency set here is also baked into bank_info and bank_daily_rate when
            // applyLabels runs next.
            labels.currency = "EUR";

        }
        else
        {
            labels.dUnit = "mi";
            labels.sUnit = "mph";
            labels.lUnit = "GAL";
            labels.tUnit = "LBS";
            labels.vUnit = "ft3";
            labels.consUnit = "MPG";
            labels.currency = "USD";
        }

    }

    /// <summary>
    /// A straight run of assignments with no branching. Calling it again rewrites the same text,
    /// except for the two bank strings, which follow the currency at that moment. The indexed
    /// writes are driving_styles 0–5, building_array 1–10, mechanic_condition 0–5 and tutorial
    /// 0–25. A null or shorter array throws there, leaving the fields before that point set and
    /// those after it unwritten.
    /// </summary>
    void applyLabels()
    {
        // The array position is the only key for each style text. Six entries are written, from
        // resting through very fast, so swapping two lines changes which text a given style index
        // shows.
        labels.driving_styles[0] = "RESTING DRIVER";
        labels.driving_styles[1] = "STOPPED";
        labels.driving_styles[2] = "ECONOMIC DRIVING";
        labels.driving_styles[3] = "NORMAL DRIVING";
        labels.driving_styles[4] = "AGGRESSIVE DRIVING";
        labels.driving_styles[5] = "VERY FAST DRIVING";


        // login holds the same word as the login button caption but is a separate field. Changing
        // one does not change the other.
        labels.login = "LOGIN";
        labels.username = "Username";
        labels.password = "Password";
        labels.password_confirm = "Confirm password";
        labels.create_new = "New Account";
        labels.forgot_password = "Forgot Password?";
        labels.new_account = "New Account!";
        labels.already_registered = "Already registered?";
        labels.email = "E-Mail";



        labels.select = "Select";
        labels.select_city_headqarter = "Where you want your headquarter?";
        labels.name_your_company = "How will your company be named?";
        labels.company_name = "Company name";
        // Singular and plural are kept as separate keys, such as day/days and hour/hours. Nothing
        // here chooses between them. months has only a plural key, and min is a short form kept
        // beside minutes.
        labels.day = "day";
        labels.days = "days";
        labels.months = "months";
        labels.hours = "hours";
        labels.hour = "hour";
        labels.minutes = "minutes";
        labels.min = "min";

        labels.now = "Now";

        labels.ok = "OK";


        // Each building name is stored twice, once in a named field and once in building_array.
        // For example, "Garage" is in labels.garage and in building_array[2]. The two copies are
        // independent, so a rename must touch both to keep them equal.
        labels.gas_station = "Gas Station";
        labels.accountancy = "Accountancy";
        labels.warehouse = "Warehouse";
        labels.garage = "Garage";
        labels.partnership = "Partnership";
        labels.headquarter = "Headquarter";
        labels.dispatcher = "Dispatcher";
        labels.service = "Service";
        labels.coffe_house = "Coffee House";
        labels.training = "Training";
        // Slots 1 to 10 follow their own order, from Headquarter to Coffee House, which differs
        // from the order of the named fields above. Slot 0 is never written here and keeps
        // whatever labels gave it.
        labels.building_array[1] = "Headquarter";
        labels.building_array[2] = "Garage";
        labels.building_array[3] = "Dispatcher";
        labels.building_array[4] = "Training";
        labels.building_array[5] = "Service";
        labels.building_array[6] = "Gas Station";
        labels.building_array[7] = "Partnership";
        labels.building_array[8] = "Warehouse";
        labels.building_array[9] = "Accountancy";
        labels.building_array[10] = "Coffee House";

        labels.level = "Level";
        labels.notifications = "Notifications";
        labels.history_transactions = "Transaction History";
        labels.before = "Before";
        labels.after = "After";
        labels.clock = "Clock";
        labels.clocks = "Clocks";
        labels.clock_points = "Clock points";
        labels.next_clock_point_afer = "Next clock point in";
        labels.full_of_clock_points = "Clock points stack is full!";
        labels.hp = "HP";

        labels.used_truck = "Used trucks";
        labels.new_truck = "New trucks";
        labels.buy_used_truck = "Buy used trucks";
        labels.buy_new_truck = "Buy new trucks";
        labels.odometer = "Odometer";
        labels.consumption = "Consumption";
        labels.engine = "Engine";
        labels.pollution = "CO2 emissions";
        labels.capacity = "Capacity";
        labels.tank = "Tank";
        labels.confort = "Comfort";
        labels.mechanical = "Mechanic";
        labels.mechanics = "Mechanics";

        labels.year_prod = "Year";
        labels.buy = "BUY";
        labels.location = "Location";
        labels.next_control = "Next Control";
        labels.eta = "ETA";
        labels.upgrade = "UPGRADE";
        labels.upgrade_cost = "Upgrade cost";
        labels.details = "Details";
        labels.drivers = "Drivers";
        labels.drivers_on_duty = "Drivers on duty";
        labels.free_drivers = "Free drivers";
        labels.contracts = "Contracts";
        labels.free_trucks = "Free trucks";

        // %building% and %level% are kept in the stored text exactly as written. This class does
        // no substitution, so the value holds the tokens verbatim.
        labels.upgrade_building_mandatory = "Upgrade the %building% to level %level%.";
        labels.working_time = "Working time";
        labels.finish_now = "FINISH NOW";
        labels.finished = "FINISHED";
        labels.are_you_hurry = "Are you in a hurry?";
        // The "\n" starts a new line inside the string. The word VTP after the %vtp% token is a
        // literal and does not read labels.diamonds, so changing that key would not change this
        // text.
        labels.pay_diamonds_speed_up_ask = "You can skip the working time. \n Price: %vtp% VTP";

        labels.driver_blocked_for = "The driver is blocked because:";
        labels.mechanic_blocked_for = "The mechanic is blocked because:";
        labels.truck_blocked_for = "The truck is blocked because:";

        labels.name = "Name";
        labels.total_distance = "Total distance";
        labels.wage = "Wage";
        labels.licenses = "Licenses";
        labels.fire_driver = "Fire";
        labels.fire_driver_title = "Fire driver";
        labels.fire_mechanic_title = "Fire mechanic";
        labels.sell_truck_title = "Sell truck";
        labels.sell_trailer_title = "Sell trailer";
        labels.unregister_truck_title = "Cancel Registration";
        labels.fire_driver_ask = "Are you sure you want to fire this driver?";
        labels.fire_mechanic_ask = "Are you sure you want to fire this mechanic?";

        // %money% is the only slot here. Unlike the bank strings, no currency caption is appended,
        // so any currency word has to come with the substituted value.
        labels.sell_truck_ask = "Are you sure you want to sell this truck?\nYou will receive %money%";
        labels.sell_trailer_ask = "Are you sure you want to sell this trailer?\nYou will sell %money%";
        labels.unregister_truck_ask = "You will cancel the registration, and you must get another registration plate.\nAre you sure?";
        labels.jobs = "Jobs";
        labels.hire = "Hire";
        labels.trucks = "Trucks";
        labels.truck = "Truck";
        labels.trailers = "Trailers";

        labels.care = "Care";
        labels.waiting_time = "Waiting time";
        labels.remove_waiting_time = "Skip waiting time";


        labels.trucks_list = "Trucks list";
        labels.active_trucks = "Active trucks";
        labels.register_plate_title = "Register truck";
        labels.register_plate = "Registration";
        labels.unregister_plate = "Cancel Registration";
        labels.used_trucks = "Used Trucks";
        labels.new_trucks = "New Trucks";
        labels.custom_plate = "Custom Plate";
        labels.random_plate = "Random Plate";
        labels.ask_for_random_plate = "Do you want a custom plate or a random one?\nThe custom plate costs %vtp% VTP, and you won't have to wait for it!";
        labels.get_random_plate = "Type the registration plate:";
        labels.select_driver = "Choose the driver:";
        labels.get_off_driver_title = "Leave the truck";
        labels.get_off_driver_ask = "Are you sure you want this driver to leave the truck?";
        labels.hurry_up = "Hurry up";
        labels.sell = "Sell";
        labels.buy_new_trailer = "Buy trailer";
        labels.available_trailers = "Available trailers";
        labels.attached = "ATTACHED!";
        labels.detach_trailer = "Detach Trailer";
        labels.detach_trailer_ask = "Are you sure you want to detach this trailer?";
        labels.premium_table = "Premium Table";
        labels.map = "Map";
        labels.load = "Load";
        labels.unload = "Unload";
        // routing and route hold the same "ROUTE" text but are independent fields. Editing one
        // leaves the other unchanged.
        labels.routing = "ROUTE";
        labels.switch_drivers = "Change Drivers";
        labels.route = "ROUTE";
        labels.energy = "Energy";
        labels.time = "Time";
        labels.send = "Send";
        labels.no_transports_here = "THERE ARE NO AVAILABLE TRANSPORTS IN THIS CITY";

        labels.ask_for_loading = "Do you want to load the truck and send it to the delivery city?";
        labels.driving_time = "Driving Time";
        labels.total_time = "Total Time";
        labels.worked_hours = "Worked Hours";
        labels.average_speed = "Average Speed";
        labels.money_received = "Money Received";
        labels.experience_share = "Experience";
        labels.damage_cargo = "Cargo Damage";
        labels.service_needed = "Service Needed";
        // Two variants of the same message differ only by the token, %days% or %hours%. The stored
        // text does not pick between them.
        labels.revision_after_days = "Periodical revision in %days% days";
        labels.revision_after_hours = "Periodical revision in %hours% hours";
        labels.revision_expired = "Periodical revision expired!";
        labels.start_revision = "Start revision";
        // The index is the key, running from unknown at 0 to very good at 5. Reordering these
        // lines would change the text shown for each condition number.
        labels.mechanic_condition[0] = "Unknwon";
        labels.mechanic_condition[1] = "Damaged";
        labels.mechanic_condition[2] = "Urgent Service";
        labels.mechanic_condition[3] = "Recommended Service";
        labels.mechanic_condition[4] = "Good";
        labels.mechanic_condition[5] = "Very good";
        labels.repairs = "Repairs";
        labels.repair = "Repair";
        labels.price = "Price";
        labels.mechanics_needed = "Required mechanics";
        labels.replace = "Replace";
        labels.replace_part = "Replace part";
        labels.not_reparable = "This part cannot be repaired.";

        labels.assign = "Select";
        labels.unassign = "Deselect";
        // The diamonds key holds "VTP". Many other strings spell the same word out literally, and
        // those copies do not follow this field.
        labels.diamonds = "VTP";
        labels.incorect_mechanics_number = "You selected too few/many mechanics.";

        labels.fuel_tanks = "Tanks";
        labels.fuel_tank = "Tank";
        labels.fuel_left = "Left";
        labels.refill = "Refill";
        labels.available_trucks = "Available Trucks";
        labels.fuel = "Fuel";

        labels.infos = "INFO";

        //buildings tutorial
        labels.lvl0_warning = "This building will be available after you build it!";
        // Only the warning and five building descriptions exist as lvl0 texts here: gas station,
        // service, warehouse, partnership and coffee house. The other buildings get no lvl0 key
        // from this method.
        labels.lvl0_gas_station = "The gas station can store a massive quantity of fuel which you can buy for a lower price. You will be able to refill the trucks that are in headquarter!";
        labels.lvl0_service = "After you build the Service, you will able to hire mechanics who will work for your trucks to repair them and change damaged parts.";
        labels.lvl0_warehouse = "After you build the Warehouse, you will able to\n- Buy trucks for city transports\n- Bring cargos in your warehouse using long haul trucks \n- Deliver cargo to local companies using trucks for city transports!";
        // The season length of 20 days is part of the text itself, not a token. The shown number
        // stays as written here whatever value the game uses.
        labels.lvl0_partnership = "The partnership allows you to make alliances with more players to unlock missions together. Missions are part of different seasons. Each season has 20 days each.";
        labels.lvl0_coffeehouse = "In the coffee house your friends will visit you. They will buy the coffees, and with the money you earn, you can unlock different benefits.";


        labels.no_registered_trucks_with_driver = "You have no registered trucks with drivers on them!";
        labels.no_trucks_in_headquarter = "You have no trucks in headquarter!";
        labels.no_trucks_in_gas_station = "You have no trucks in headquarter without fuel!";
        labels.no_trucks = "You have no trucks!";
        labels.no_trucks_available = "NO TRUCKS ARE AVAILABLE!";
        labels.no_trucks_available_supplier_info = "There are no unloaded trucks available with drivers and a compatible trailer!";
        labels.no_drivers = "There are no drivers!";
        labels.no_drivers_same_rating = "There are no free drivers with at least equal ratings!";
        labels.no_mechanics = "There are no mechanics!";
        labels.no_free_mechanics = "There are no available mechanics!";
        labels.no_trailers = "There are no trailers!";
        // The "\n" splits the caption into two lines, "WRONG" and "TRAILER". In the "FIND \n
        // SUPPLIER" variant below, the spaces around the break stay in the value, so its second
        // line starts with a space.
        labels.wrong_trailer = "WRONG\nTRAILER";
        labels.trailer_needed = "NEEDED\nTRAILER";

        labels.expire_in_hours = "Expire in %h% hours";
        labels.expired = "Expired";
        labels.cargos = "Cargos";
        labels.transports = "Transports";
        labels.suppliers = "Suppliers";

        labels.close_supplier = "CLOSE SUPPLIER";
        labels.transport_to_city = "DELIVER\nIN CITY";
        labels.find_supplier = "FIND \n SUPPLIER";
        labels.not_needed = "NO MORE \n NEEDED";
        labels.supplier_info = "The truck will be driven to the nearest supplier.\n\nAfter arriving at a supplier, it will be loaded and will automatically be driven to headquarter to unload the cargo to your warehouse.\n\nAfter unload you will need a city truck to deliver the cargo to the local company.\n\nYou will receive the payment after you deliver the cargo to the local company!";
        labels.incompatible_distribution = "* The loading type is incompatible.";
        labels.no_long_trucks_with_driver_in_route = "You have no trucks in route!";
        labels.beneficiary = "BENEFICIARY";

        labels.no_city_trucks_available = "THERE ARE NO CITY TRUCKS AVAILABLE!";
        labels.no_city_drivers_available = "THERE ARE NO AVAILABLE DRIVERS";
        labels.demand_info = "You need a truck for city transports and an available driver to deliver the cargo from your warehouse to the local company.\nAfter delivery, the truck will be driven back to headquarter!";
        labels.no_warehouse_storage_title = "THERE IS NO CARGO IN WAREHOUSE!";
        labels.no_warehouse_storage_info = "You have to bring cargo using a long haul truck from a supplier.\nThen, you will deliver that cargo using a truck for city transports.";
        // The same words are stored twice: with a line break for a compact caption, and on one
        // line for a title. The info text begins with a space that is part of the value.
        labels.emergency_service = "EMERGENCY\nSERVICE";
        labels.emergency_service_title = "EMERGENCY SERVICE";
        labels.emergency_service_info = " The truck is damaged on the route, and it cannot continue! You must call the emergency service!\n The price will be higher, and the repairs will take a longer time than in the personal service.";

        // The driver and mechanic versions hold identical text in separate fields.
        labels.drivers_no_upgrades = "NO AVAILABLE UPGRADES!";
        labels.mechanics_no_upgrades = "NO AVAILABLE UPGRADES!";

        //cargo labels
        labels.fragile = "Fragile";
        labels.danger = "Danger";
        labels.oversized = "Oversized";


        // %time% is the only slot. one_minute, one_hour and one_day are fixed phrases with no
        // number token.
        labels.ago_time = "Now: %time%";
        labels.one_minute = "A minute";
        labels.one_hour = "A hour";
        labels.one_day = "A day";
        labels.private_messages = "Private Messages";
        labels.send_message = "Send Message";
        labels.write_message = "Write Message ...";
        labels.no_messages = "YOU HAVE NO MESSAGES!";
        labels.old = "Old";

        labels.city = "City";
        labels.country = "Country";
        labels.money = "Money";
        labels.levels = "Levels";
        labels.reputation = "Reputation";

        labels.page = "Page";
        labels.forward = "Forward";
        labels.backward = "Backward";

        labels.partnerships = "Partnerships";
        labels.current_season = "Current Season";
        labels.seasons = "Seasons";
        labels.you = "You";

        labels.ask_return_route_title = "RETURN ROUTE";
        labels.ask_return_route_info = "The truck will be returned to the last city!";
        labels.closest_supplier = "Closest Supplier:";
        labels.truck_location = "Truck location:";
        labels.claim = "CLAIM";
        labels.claimed = "CLAIMED";

        // The leading space and the line break are both part of the stored value.
        labels.too_early_member = " TOO EARLY\nJOINED";
        labels.invitations = "Invitations";

        labels.requests = "Requests";
        labels.part_name = "Partnership name";
        labels.receive_requests = "Receive requests";
        labels.profile_message = "Profile Message";
        labels.save_settings = "Save Settings";
        labels.open_new_part = "OPEN NEW PARTNERSHIP";
        labels.no_invitations_received = "You have no invitations!";
        labels.no_requests_sent = "You sent no requests!";
        labels.no_invitations_sent = "NO INVITATIONS!";
        labels.no_requests_received = "NO REQUESTS!";

        labels.administrator = "Administrator";
        labels.wildcards = "Wildcards";
        labels.members = "Members";


        labels.members_list = "Members list";
        labels.invitations_sent = "Invitations Sent";
        labels.requests_received = "Requests Received";
        labels.invite_member = "Invite Player";
        labels.season = "Season";
        labels.settings = "Settings";
        labels.leave_partnership = "Left the partnership";
        labels.leave_partnership_info = "Are you sure you want to leave the partnership?";
        labels.delete_part_warning = "Are you sure you want to delete the partnership?\nThis action is irreversible!\nType your password to confirm:";
        labels.delete_part_button = "DELETE THE PARTNERSHIP";
        labels.i_want_to_delete_part = "I WANT TO DELETE THE PARTNERSHIP";

        labels.nickname = "Nickname";
        labels.manage_members = "Edit Members";
        labels.activate_wildcards = "Activate Wildcards";
        labels.edit_settings = "Edit Settings";
        labels.fire_member = "FIRE MEMBER";
        labels.fire_member_warning = "Are you sure you want to fire this member?";

        labels.tax_duty = "Weekly Tax";
        labels.next_tax = "Next Tax";
        labels.pay = "Pay Now";
        labels.postpone = "Postpone";
        labels.postpone_tax = "Postpone Tax";
        // The "5%" here is a literal percent sign, not a token. Since tokens are also wrapped in
        // percent signs, text that contains both has to keep them apart; see bank_info further
        // down.
        labels.postpone_warning = "You can postpone the weekly tax this week.\nPostpone fee: 5%";

        labels.statistics = "Statistics";
        labels.bank = "Bank";
        labels.add_friend = "ADD FRIEND";
        labels.reject_friend = "CANCEL FRIEND REQUEST";
        labels.accept_friend = "ACCEPT FRIEND";
        labels.delete_friend = "DELETE FRIEND";

        labels.table = "Table";
        labels.friends = "Friends";
        labels.collect = "Collect";
        labels.benefits = "BENEFITS";

        //table
        labels.selected_trucks_different_cities = "Selected trucks must be in the same city!";
        labels.selected_trucks_has_cargo = "At least a selected truck is already loaded!";
        labels.selected_trucks_city_trucks = "At least a selected truck is city truck!";
        labels.selected_trucks_in_route = "At least a selected truck is in route!";
        labels.selected_trucks_needs_unload = "At least a selected truck is loaded!";
        labels.selected_trucks_blocked = "At least a selected truck is blocked!";
        labels.selected_trucks_no_trailer = "At least a selected truck has no trailer attached!";
        labels.selected_trucks_no_loaded = "At least a selected truck isn't loaded!";
        labels.selected_trucks_to_demand_city = "At least a selected truck is going to a city to unload!";
        labels.selected_trucks_no_demand_city = "At least a selected truck isn't in a city to unload!";
        labels.selected_trucks_no_route = "At least a selected truck isn't in route!";
        labels.selected_trucks_no_second_driver = "At least a selected truck has only one driver!";
        labels.selected_trucks_blocked_driver = "At least a driver is blocked!";
        // Two independent tokens, %money% and %exp%, sit in one string. Each is stored verbatim.
        labels.selected_trucks_unloaded = "The trucks are unloaded. Earning: %money%. Experience: %exp%";
        labels.change_headquarter = "CHANGE HEADQUARTER";
        labels.exchange_money = "EXCHANGE MONEY";
        labels.increase_legal_speed = "INCREASE LEGAL SPEED";
        labels.auto_switch_drivers = "AUTO SWITCH DRIVERS";
        labels.fast_sleep_driver = "SLEEP DRIVERS";
        labels.direct_hire = "HIRE DIRECTLY";
        labels.buy_trucks = "BUY TRUCKS";
        labels.exchange = "Exchange";
        // The price of 250 VTP is written into the text itself, as are 25 VTPs in the tutorial and
        // the 10 and 25 VTP rewards further down. The shown amount changes only if these literals
        // are edited.
        labels.change_headquarter_info = "You are able to change the name and location of your headquarter!\nPrice: 250 VTP. The warehouse will be empty!";
        labels.sounds = "Sounds";
        labels.music = "Music";
        labels.current_password = "Current Password";
        labels.new_password = "New Password";
        labels.confirm_password = "Confirm New Password";
        labels.save = "SAVE";
        labels.reset_account = "RESET ACCOUNT";
        labels.new_passwords_are_different = "Both new passwords are not the same!";
        labels.new_passwords_too_short = "The new password is too short!";
        labels.keep_account = "KEEP ACCOUNT";


        labels.reset_account_title = "ARE YOU SURE YOU WANT TO RESET YOUR ACCOUNT?";
        labels.reset_account_info = "This action is irreversible.\nAfter reset you will lose all trucks, buildings, and employees.\nUnused VTP will be kept.\nTo confirm, type your password: ";
        labels.wrong_password = "Current password is wrong!";
        labels.reseted_account = "YOUR ACCOUNT HAS BEEN RESETED!\nYou must relogin!";

        labels.exit_game = "QUIT GAME";
        // Each premium offer has a buy text and an extend text that repeat the same opening
        // sentences. Only the extend version carries %days%, and both carry %price% next to the
        // literal "/30 days". Editing one description means editing its twin.
        labels.buy_premium_table = "The premium table will make it easier for you to view and handle many trucks in the same time. Also, more driving styles will be available. \nPrice: %price% VTP/30 days";
        labels.extend_premium_table = "The premium table will make it easier for you to view and handle many trucks in the same time. Also, more driving styles will be available.\nYou already have this service activated for %days% days. Do you want to extend it?\nPrice: %price% VTP/30 days";
        labels.buy_premium_drivers = "This option will switch drivers automatically when one of them is too exhausted! Also, all your drivers will get tired 10% slower.\nPrice: %price% VTP/30 days";

        labels.extend_premium_drivers = "This option will switch drivers automatically when one of them is too exhausted! Also, all your drivers will get tired 10% slower.\nYou already have this service activated for %days% days. Do you want to extend it?\nPrice: %price% VTP/30 days";
        labels.buy_premium_speed = "This option will increase the driving speed by 10%. (Using the first three driving styles you will still avoid the speed fine)\nPrice: %price% VTP/30 days";
        labels.extend_premium_speed = "This option will increase the driving speed by 10%. (Using the first three driving styles you will still avoid the speed fine)\nYou already have this service activated for %days% days. Do you want to extend it?\nPrice: %price% VTP/30 days";
        labels.no_table_actived = "PREMIUM TABLE IS NOT ACTIVATED";
        labels.activate = "ACTIVATE";
        labels.fast_sleep_info = "You will able to restore the exhausted drivers in the active trucks list.";
        labels.hire_directly = "HIRE DIRECTLY";

        // Three separate placeholder captions for gender, job type and rating. Each one is just a
        // stored string.
        labels.gender_neselected = "UNSELECTED GENDER";
        labels.job_type_neselected = "UNSELECTED JOB TYPE";
        labels.rating_neselected = "UNSELECTED RATING";
        labels.male = "Male";
        labels.female = "Female";
        labels.driver = "Driver";
        labels.mechanic = "Mechanic";
        labels.job_surname = "Surname";
        labels.job_name = "Name";
        labels.random_name_info = "If you don't complete this, you'll get a random name.";


        labels.long_haul = "Long Haul";
        labels.level_limit = "Level limit";
        labels.drivers_on_trucks = "Drivers on trucks";
        labels.next_level = "Next level";
        labels.last_advenced_hired_driver = "Last advanced driver";
        labels.last_advenced_truck_bought = "Last advanced truck";
        labels.long_haul_trucks = "Long Haul Trucks";
        labels.city_trucks = "City Trucks";
        labels.in_route = "In route";
        labels.stopped_trucks = "Stopped in route";
        labels.in_city = "In city";
        labels.loaded_trucks = "Loaded";
        labels.actual_level_execution_time = "Execution time, current level";
        labels.next_level_execution_time = "Execution time, next level";

        labels.hired_mechanics = "Mechanics hired";
        labels.busy_mechanics = "Mechanics on duty";
        labels.trucks_in_garage = "Truck in garage";
        labels.last_advenced_mechanic_bought = "Last advanced mechanic";

        labels.current_level_fuel = "Fuel, current level";
        labels.next_level_fuel = "Fuel, next level";
        labels.needed_fuel = "Fuel needed for trucks";
        labels.members_limit = "Members limit";
        labels.members_joined = "Members joined";
        labels.next_level_members = "Members next level";
        labels.position = "Position";
        labels.experience = "Experience";
        labels.activated_wildcards = "Wildcards";
        labels.deposit_aprox_limit = "Warehouse limit (aprox)";
        labels.deposited = "Deposited";
        labels.next_level_limit = "Next level limit";
        labels.to_supplier = "To supplier";
        labels.to_deposit = "To deposit";
        labels.tax_current_level = "Current weekly tax";
        labels.tax_next_level = "Next level tax";
        labels.all_paid_taxes = "All paid taxes";
        labels.current_level_seats = "Seats, current level";
        labels.current_level_friends = "Friends, current level";
        labels.next_level_seats = "Seats, next level";
        labels.next_level_friends = "Friends, next level";
        labels.sold_coffees = "Sold coffees";
        labels.last_15_mins = "Last 15 minutes";
        labels.last_24_hours = "Last 24 hours";

        //tutorial
        labels.tutorial[0] = "Hi!\nI'm your trainer for Virtual Truck Manager.\nLet's go!";
        // Entries 0 to 25 make 26 slots, addressed by index only. %company% appears only in entry
        // 1. Adding a step beyond 25 needs a larger tutorial array in labels, or the write throws.
        labels.tutorial[1] = "You just created the company \n%company%";
        labels.tutorial[2] = "You are responsible for managing the company and delivering cargo using your trucks and drivers!";
        labels.tutorial[3] = "Now let's buy the first truck and hire the drivers who will drive your truck!";
        labels.tutorial[4] = "Go to the headquarter and hire two drivers!";
        labels.tutorial[5] = "Hire 2 drivers! \nThey will both work in the crew on the truck you will buy!";
        labels.tutorial[6] = "Now go to the garage to buy a truck!";
        labels.tutorial[7] = "Go into the garage to buy a truck and a trailer!";
        labels.tutorial[8] = "Four times a day, better trucks appear on sale, but the first truck is always available.";
        labels.tutorial[9] = "Now is the time to buy a trailer you'll use to load the cargo.";
        labels.tutorial[10] = "For beginners, I recommend the refrigeration trailer!\nYou will find the easiest cargos for this trailer!";
        labels.tutorial[11] = "Here's your trucks list. Let's attach the trailer you just bought!";
        labels.tutorial[12] = "Here you can manage the truck you have selected. First of all, you'll hang the trailer!";
        labels.tutorial[13] = "Now you'll have to put the drivers that we hired earlier on the truck.";
        labels.tutorial[14] = "On a long haul truck, you can have two drivers, which will work together in the crew!";
        labels.tutorial[15] = "The truck cannot be driven if it's not registered!";
        // The 25 VTP cost in this entry and the "every 15 days" in entry 25 are fixed text, not
        // tokens.
        labels.tutorial[16] = "Custom register plates cost 25 VTPs, but the first registration is free.";
        labels.tutorial[17] = "The truck and the drivers are ready!\nThey will be on the road soon";
        labels.tutorial[18] = "In Dispatcher, you will manage the routes and transports of long haul trucks.";
        labels.tutorial[19] = "You can drive an empty truck, or load a cargo to deliver it!";
        labels.tutorial[20] = "When a driver gets tired, pushing them, you will be able to switch them!";
        labels.tutorial[21] = "Now start the truck.\nLater, in the premium table, you will be able to use more driving styles!";
        labels.tutorial[22] = "CONGRATULATIONS!\nYou have completed the entire tutorial! Now you will discover the rest of the game yourself!";
        labels.tutorial[23] = "The driver will start in two minutes, and you will be able to track his activity!";
        labels.tutorial[24] = "Many surprises are waiting for you!";
        labels.tutorial[25] = "But first I want you to know... The trucks of rating 1 need a revision every 15 days. I recommend building the service!";

        labels.no_fragile_license = "Both drivers need to  have the licenses for fragile cargo!";
        labels.no_danger_license = "Both drivers need to  have the licenses for danger cargo!";
        labels.no_oversized_license = "Both drivers need to  have the license for oversized cargo!";
        labels.unit = "unit";
        labels.contact_us = "CONTACT US";
        labels.contact_us_text = "If you want to contact us, you can open a new ticket!\nPlease, use the same email you use on your account and include the username in the message you'll write.";
        labels.leaderboard = "LEADERBOARD";
        labels.load_power = "Load power";
        labels.auto_refill = "Auto Refill";
        labels.level_limit_routed = "Active Routes this level";
        labels.next_level_limit_routed = "Active Routes next level";
        labels.too_old_version = "We have a new version";
        labels.you_must_upgrade = "We released a new version and you must upgrade your game!";
        labels.you_should_upgrade = "We released a new version and you should upgrade your game!";
        labels.more_available_after = "More available after: ";

        labels.yes_i_have_acc = "YES, I have!";
        labels.no_i_dont_have = "No, but I want!";
        labels.next = "Continue";
        labels.cancel = "Cancel";
        labels.remind_me = "Remind me";
        // Three easy-setup steps are stored as separate fields rather than in an array, each with
        // its own line breaks.
        labels.easyStep1 = "Hello! It seems to be the first time on this game!\nDo you already have an account?";
        labels.easyStep2 = "There's no problem!\nPlease choose your username.\nPlease be careful that you will NOT be able to change it later!";
        labels.easyStep3 = "The last step!\nSet a password to protect your account!";


        labels.expired_revision_title = "Expired periodical revision";
        labels.expired_revision_info = "The truck's periodical revision has expired and cannot longer continue, it is mandatory to call for a support service. The repairs will cost more and will take longer than in your personal service.";
        // %plate% is the only slot. The title and info keys beside it are fixed text.
        labels.expired_revision_multiple_alert = "The truck %plate% has expired the periodical revision!";

        labels.males = "Men";
        labels.females = "Women";
        labels.specials = "Specials";
        labels.premium = "Premium";
        labels.no_special_avatars = "You have no special avatars!";
        labels.avatars = "Avatars";
        labels.achievements = "Achievements";
        labels.total_spent = "Spent Money";

        labels.hire_using_vtp = "Hire directly using VTP";
        labels.buy_using_vtp = "Buy directly using VTP";

        labels.ask_for_email = "Save your email to receive 10 VTP!\nYou will need that if you need support or if you forgot the password of your account!";
        labels.no_money_for_gas = "The truck is out of fuel. If you don't have enough money to refill, this truck won't start!";
        labels.no_coffee_house = "You must build the coffee house first!";
        labels.start_truck = "START TRUCK";
        labels.driving_style1_info = "Low fuel consumption!";
        labels.driving_style3_info = "High risk of accidents!";
        labels.driving_style4_info = "High risk of accidents and fines!\nIt is not recommended to use it for a long time";
        labels.no_service_trucks = "There are no trucks with issued found!";
        labels.last_revision_raport = "Last revision report";
        labels.unknown_error = "Please, try again!";

        labels.spent_wages = "Wages paid";
        labels.spent_vtp = "Used VTP";

        // %time% is the only slot in this message.
        labels.seasson_end_in = "The seasson is ending after %time%";
        labels.cheaper_via_paypal = "Cheaper VTP if you buy using PayPal";
        labels.exchange_money_text = "Exchange your VTPoints into game money!";
        labels.rate_game_text = "Rate the game and receive 25 VTP!";
        labels.rate_game_message = "Rate the game!";
        // The concatenation runs once, when this line executes, and copies labels.currency in as
        // plain text. With metric true, the stored value ends "maximum %MONEY% EUR for a period of
        // %DAYS% days with an interest of %INTEREST%%". If %INTEREST% is later replaced by 7, the
        // trailing literal sign gives "7%".
        labels.bank_info = "Taking into account the company level the bank can give you maximum %MONEY% "+labels.currency+" for a period of %DAYS% days with an interest of %INTEREST%%";
        // Built the same way as bank_info, so for example "Installment: %MONEY% USD/day" when
        // metric is false. It does not follow later changes to currency until applyLabels runs
        // again.
        labels.bank_daily_rate = "Installment: %MONEY% "+labels.currency+"/day";
        labels.tickets = "Tickets";
        labels.finished_routes = "Finished routes";
        labels.crashes = "Crashes";
        labels.enter_amount = "Enter amount";
        labels.get_loan = "Get Loan";
        labels.total_loan = "Loan";
        labels.daily_rate = "Daily";
        labels.pay_one_rate = "Pay one rate";
        labels.pay_all_rates = "Pay entire loan";
        labels.we_start_in = "We will start after";
        labels.seconds = "Seconds";
        labels.back = "Back";
        // This is the last assignment, and it is reached only if every indexed write above
        // succeeded.
        labels.active_after_release = "You will be able to log in and create a new account after the official release!";
    }
}
