/*
 * Fills the static text fields of the labels class with English strings, and picks unit and
 * currency abbreviations from the _ENV.metric flag. Two public entry points split the work:
 * applyStartLang fills every text field and then sets three button captions on the lb instance,
 * while applyGameLang picks the units and then fills the same text fields. Both go through the
 * private applyLabels, so each call overwrites whatever those static fields held before, and
 * repeating a call gives the same result. Nothing here runs on its own; another script or event
 * must call one of the two methods, and the labels arrays must already exist at the sizes the
 * indices below need.
 */
using UnityEngine;

/// <summary>
/// As a MonoBehaviour it lives on a GameObject, which lets the public lb field be assigned in the
/// Inspector; it defines no Awake or Start, so its text is applied only when one of its public
/// methods is called.
/// </summary>
public class deLang : MonoBehaviour
{
    /// <summary>
    /// The only instance state, and only applyStartLang reads it. Every other write goes to static
    /// members of labels, so applyGameLang works while lb is unset, but applyStartLang throws a
    /// NullReferenceException at its first button line if lb or a button is null.
    /// </summary>
    public labels lb;

    /// <summary>
    /// Entry point for the start screen. It never calls applyUnit, so the unit and currency fields
    /// keep their earlier or default values until applyGameLang runs.
    /// </summary>
    public void applyStartLang()
    {
        // Runs before the button lines, but applyLabels never writes those buttons, so the two
        // steps do not depend on each other's results.
        applyLabels();
        // These captions are typed in here rather than copied from labels.login or
        // labels.create_new, so changing those fields leaves the buttons as they are; for example,
        // JOIN_BUTTON reads NEW ACCOUNT while labels.create_new reads New Account.
        lb.LOGIN_BUTTON.text = "LOGIN";
        lb.JOIN_BUTTON.text = "NEW ACCOUNT";
        lb.ABOUT_BUTTON.text = "About";
    }

    /// <summary>
    /// Entry point for the game itself. Unlike applyStartLang it never touches lb, so it only needs
    /// the static arrays of labels to exist.
    /// </summary>
    public void applyGameLang()
    {
        // applyUnit and applyLabels write separate fields, and none of the label strings embeds a
        // unit, so swapping these two calls would leave the same final state.
        applyUnit();
        applyLabels();
    }

    /// <summary>
    /// Chooses one of two fixed sets of seven abbreviations from one flag. Only strings change
    /// here; this method converts no number.
    /// </summary>
    void applyUnit()
    {
        // Example: with _ENV.metric true, distance is labelled km and consumption L/100KM; with
        // false, the same fields read mi and MPG. Currency follows the same flag, so metric always
        // pairs with EUR and the other branch with USD, and the two cannot be mixed here.
        if (_ENV.metric){
            labels.dUnit = "km";
            labels.sUnit = "km/h";
            labels.lUnit = "L";
            labels.tUnit = "T";
            labels.vUnit = "m3";
            // L/100KM and MPG run in opposite directions: a lower L/100KM figure means less fuel
            // used, while a higher MPG figure does. Only the label switches here.
            labels.consUnit = "L/100KM";
            labels.currency = "EUR";
        }else{
            // Both branches assign all seven fields, so no unit from an earlier call survives a
            // switch between systems.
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
    /// Writes only static members of labels, so one copy of the text is shared by every reader of
    /// labels. It assumes driving_styles, building_array, mechanic_condition and tutorial are
    /// already allocated. A null array throws NullReferenceException, and an array that is too
    /// short throws IndexOutOfRangeException at the first index past its end.
    /// </summary>
    void applyLabels()
    {
        // Writes indices 0 through 5, so driving_styles needs a length of at least 6; any entries
        // past index 5 are left untouched.
        labels.driving_styles[0] = "RESTING DRIVER";
        labels.driving_styles[1] = "STOPPED";
        labels.driving_styles[2] = "ECONOMIC DRIVING";
        labels.driving_styles[3] = "NORMAL DRIVING";
        labels.driving_styles[4] = "AGGRESSIVE DRIVING";
        labels.driving_styles[5] = "VERY FAST DRIVING";

        // Each line below is a plain assignment. C# strings are immutable, so fields that hold
        // equal text stay independent and can be reworded one at a time.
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
        // Singular and plural come as separate fields, day/days and hour/hours, but only the
        // plural months is set; nothing here picks a form by count.
        labels.day = "day";
        labels.days = "days";
        labels.months = "months";
        labels.hours = "hours";
        labels.hour = "hour";
        labels.minutes = "minutes";
        labels.min = "min";
        labels.now = "Now";
        labels.ok = "OK";
        labels.gas_station = "Gas Station";
        labels.accountancy = "Accountancy";
        labels.warehouse = "Warehouse";
        labels.garage  = "Garage";
        labels.partnership = "Partnership";
        labels.headquarter = "Headquarter";
        labels.dispatcher = "Dispatcher";
        labels.service = "Service";
        labels.coffe_house = "Coffee House";
        labels.training = "Training";
        // Index 0 is never written, so building_array needs at least 11 slots, and element 0 keeps
        // whatever it already held. Each entry repeats the text of one of the building fields
        // above, but as a separate assignment, so editing one does not update the other.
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
        // Text with %name% tokens, such as %building% and %level% here, is stored with the tokens
        // exactly as written, and nothing in this class fills them in. Renaming a token changes
        // the text that any substitution would need to match.
        labels.upgrade_building_mandatory = "Upgrade the %building% to level %level%.";
        labels.working_time = "Working time";
        labels.finish_now = "FINISH NOW";
        labels.finished = "FINISHED";
        labels.are_you_hurry = "Are you in a hurry?";
        // The \n escape becomes a real newline character, so this message has two lines, and the
        // spaces around the escape are kept as part of the text. The %vtp% token is not filled in
        // here.
        labels.pay_diamonds_speed_up_ask = "You can skip the working time. \n Price: %vtp% VTP";
        labels.driver_blocked_for = "The driver is blocked because:";
        labels.mechanic_blocked_for = "The mechanic is blocked because:";
        labels.truck_blocked_for = "The truck is blocked because:";
        labels.name = "Name";
        labels.total_distance = "Total distance";
        labels.wage = "Wage";
        labels.licenses = "Licenses";
        // fire_driver is the short action word, while the _title and _ask fields below hold the
        // heading and question of each confirmation for drivers, mechanics, trucks, trailers and
        // registration.
        labels.fire_driver = "Fire";
        labels.fire_driver_title = "Fire driver";
        labels.fire_mechanic_title = "Fire mechanic";
        labels.sell_truck_title = "Sell truck";
        labels.sell_trailer_title = "Sell trailer";
        labels.unregister_truck_title = "Cancel Registration";
        labels.fire_driver_ask = "Are you sure you want to fire this driver?";
        labels.fire_mechanic_ask = "Are you sure you want to fire this mechanic?";
        // Both sell questions carry a %money% token after a line break. The truck and trailer
        // versions are separate fields with their own wording, so a change to one sentence does
        // not carry over to the other.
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
        // Combines two sentences, a line break and a %vtp% token, so this one string makes a
        // two-line prompt that names the price in its second sentence.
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
        // routing and route hold the same text but are distinct fields, so screens that read
        // either one show ROUTE until one of them is changed here.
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
        // The two revision countdowns use different tokens, %days% and %hours%, so each needs its
        // own value; revision_expired has no token.
        labels.revision_after_days = "Periodical revision in %days% days";
        labels.revision_after_hours = "Periodical revision in %hours% hours";
        labels.revision_expired = "Periodical revision expired!";
        labels.start_revision = "Start revision";
        // Writes indices 0 through 5, so mechanic_condition needs at least 6 slots. Index 0 holds
        // the unknown state, and indices 1 to 5 rise from Damaged to Very good, so the index order
        // itself ranks the condition.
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
        // assign carries the same text as select, and unassign is its opposite; they remain
        // separate fields from select.
        labels.assign = "Select";
        labels.unassign = "Deselect";
        // The field named diamonds holds the VTP currency name, the same abbreviation that appears
        // beside the %vtp% tokens above.
        labels.diamonds = "VTP";
        labels.incorect_mechanics_number = "You selected too few/many mechanics.";
        labels.fuel_tanks = "Tanks";
        labels.fuel_tank = "Tank";
        labels.fuel_left = "Left";
        labels.refill = "Refill";
        labels.available_trucks = "Available Trucks";
        labels.fuel = "Fuel";
        labels.infos = "INFO";
        // lvl0_warning is the general line for a building that is not built yet, and the five
        // lvl0_ texts after it each describe one building. Only those five of the ten buildings in
        // building_array get such a text here.
        labels.lvl0_warning = "This building will be available after you build it!";
        labels.lvl0_gas_station = "The gas station can store a massive quantity of fuel which you can buy for a lower price. You will be able to refill the trucks that are in headquarter!";
        labels.lvl0_service = "After you build the Service, you will able to hire mechanics who will work for your trucks to repair them and change damaged parts.";
        // The hyphens after each \n form a list inside a single string; the whole block is still
        // one field.
        labels.lvl0_warehouse = "After you build the Warehouse, you will able to\n- Buy trucks for city transports\n- Bring cargos in your warehouse using long haul trucks \n- Deliver cargo to local companies using trucks for city transports!";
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
        // Short labels such as WRONG\nTRAILER split a phrase across two lines with \n. The break
        // is part of the value, so rewording means placing it again by hand.
        labels.wrong_trailer = "WRONG\nTRAILER";
        labels.trailer_needed = "NEEDED\nTRAILER";
        // Uses the short token %h%, not the %hours% of the revision countdown, so the two hour
        // counts do not share a replacement key.
        labels.expire_in_hours = "Expire in %h% hours";
        labels.expired = "Expired";
        labels.cargos = "Cargos";
        labels.transports = "Transports";
        labels.suppliers = "Suppliers";
        labels.close_supplier = "CLOSE SUPPLIER";
        labels.transport_to_city = "DELIVER\nIN CITY";
        labels.find_supplier = "FIND \n SUPPLIER";
        labels.not_needed = "NO MORE \n NEEDED";
        // Paragraphs are separated by \n\n, a doubled newline that leaves a blank line between the
        // four parts of this explanation.
        labels.supplier_info = "The truck will be driven to the nearest supplier.\n\nAfter arriving at a supplier, it will be loaded and will automatically be driven to headquarter to unload the cargo to your warehouse.\n\nAfter unload you will need a city truck to deliver the cargo to the local company.\n\nYou will receive the payment after you deliver the cargo to the local company!";
        labels.incompatible_distribution = "* The loading type is incompatible.";
        labels.no_long_trucks_with_driver_in_route = "You have no trucks in route!";
        labels.beneficiary = "BENEFICIARY";
        labels.no_city_trucks_available = "THERE ARE NO CITY TRUCKS AVAILABLE!";
        labels.no_city_drivers_available = "THERE ARE NO AVAILABLE DRIVERS";
        labels.demand_info = "You need a truck for city transports and an available driver to deliver the cargo from your warehouse to the local company.\nAfter delivery, the truck will be driven back to headquarter!";
        labels.no_warehouse_storage_title = "THERE IS NO CARGO IN WAREHOUSE!";
        labels.no_warehouse_storage_info = "You have to bring cargo using a long haul truck from a supplier.\nThen, you will deliver that cargo using a truck for city transports.";
        // emergency_service and emergency_service_title differ only by the line break, giving a
        // split form and an unsplit form of the same words.
        labels.emergency_service = "EMERGENCY\nSERVICE";
        labels.emergency_service_title = "EMERGENCY SERVICE";
        labels.emergency_service_info = " The truck is damaged on the route, and it cannot continue! You must call the emergency service!\n The price will be higher, and the repairs will take a longer time than in the personal service.";
        labels.drivers_no_upgrades = "NO AVAILABLE UPGRADES!";
        // Driver and mechanic screens each have their own no-upgrades field even though the text
        // is identical, so either one can be reworded alone.
        labels.mechanics_no_upgrades = "NO AVAILABLE UPGRADES!";
        labels.fragile = "Fragile";
        labels.danger = "Danger";
        labels.oversized = "Oversized";
        // %time% is the only token here; the one_minute, one_hour and one_day phrases that follow
        // carry no token.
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
        // The leading space and the \n are both part of the value, so the first line of this label
        // starts with a space.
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
        // Ends with a request for the password and carries no token, like reset_account_info
        // further down; the confirmation phrase for deletion is the separate i_want_to_delete_part
        // field.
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
        // The 5% here is fixed text with no closing percent sign, so it is not a token; the fee
        // shown changes only when this string is edited.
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
        // Each selected_trucks_ message states one condition that a group of selected trucks can
        // fail. selected_trucks_unloaded is the only result message among them and carries the
        // %money% and %exp% tokens.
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
        labels.selected_trucks_unloaded = "The trucks are unloaded. Earning: %money%. Experience: %exp%";
        labels.change_headquarter = "CHANGE HEADQUARTER";
        labels.exchange_money = "EXCHANGE MONEY";
        labels.increase_legal_speed = "INCREASE LEGAL SPEED";
        labels.auto_switch_drivers = "AUTO SWITCH DRIVERS";
        labels.fast_sleep_driver = "SLEEP DRIVERS";
        labels.direct_hire = "HIRE DIRECTLY";
        labels.buy_trucks = "BUY TRUCKS";
        labels.exchange = "Exchange";
        // The price of 250 VTP is written into the sentence instead of passed in a token, so the
        // shown price changes only when this string is edited.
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
        // Each premium feature has a buy text and an extend text. The extend text repeats the buy
        // sentence and adds a %days% token for the time left, and both end with the %price% token
        // for a 30-day period.
        labels.buy_premium_table = "The premium table will make it easier for you to view and handle many trucks in the same time. Also, more driving styles will be available. \nPrice: %price% VTP/30 days";
        labels.extend_premium_table = "The premium table will make it easier for you to view and handle many trucks in the same time. Also, more driving styles will be available.\nYou already have this service activated for %days% days. Do you want to extend it?\nPrice: %price% VTP/30 days";
        // In this pair and the speed pair below, 10% is fixed text and %price% and %days% are the
        // only tokens, so changing a bonus figure means editing both the buy string and the extend
        // string.
        labels.buy_premium_drivers = "This option will switch drivers automatically when one of them is too exhausted! Also, all your drivers will get tired 10% slower.\nPrice: %price% VTP/30 days";
        labels.extend_premium_drivers = "This option will switch drivers automatically when one of them is too exhausted! Also, all your drivers will get tired 10% slower.\nYou already have this service activated for %days% days. Do you want to extend it?\nPrice: %price% VTP/30 days";
        labels.buy_premium_speed = "This option will increase the driving speed by 10%. (Using the first three driving styles you will still avoid the speed fine)\nPrice: %price% VTP/30 days";
        labels.extend_premium_speed = "This option will increase the driving speed by 10%. (Using the first three driving styles you will still avoid the speed fine)\nYou already have this service activated for %days% days. Do you want to extend it?\nPrice: %price% VTP/30 days";
        labels.no_table_actived = "PREMIUM TABLE IS NOT ACTIVATED";
        labels.activate = "ACTIVATE";
        labels.fast_sleep_info = "You will able to restore the exhausted drivers in the active trucks list.";
        labels.hire_directly = "HIRE DIRECTLY";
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
        // Writes indices 0 through 25, so tutorial needs at least 26 slots. The index is the only
        // link between a step and its text, so inserting a step means renumbering every later
        // line.
        labels.tutorial[0] = "Hi!\nI'm your trainer for Virtual Truck Manager.\nLet's go!";
        // The only tutorial step that holds a token, %company%, which sits after a line break.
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
        // Figures such as 25 VTPs here and 15 days in step 25 are fixed text, not tokens.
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
        // One message for each special cargo kind (fragile, danger, oversized), matching the three
        // kind names set earlier; each requires both drivers to hold the license.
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
        // too_old_version is the heading, and you_must_upgrade and you_should_upgrade are two
        // separate bodies, so the firm and the mild wording can be edited independently.
        labels.too_old_version = "We have a new version";
        labels.you_must_upgrade = "We released a new version and you must upgrade your game!";
        labels.you_should_upgrade = "We released a new version and you should upgrade your game!";
        labels.more_available_after = "More available after: ";
        labels.yes_i_have_acc = "YES, I have!";
        labels.no_i_dont_have = "No, but I want!";
        labels.next = "Continue";
        labels.cancel = "Cancel";
        labels.remind_me = "Remind me";
        labels.easyStep1 = "Hello! It seems to be the first time on this game!\nDo you already have an account?";
        labels.easyStep2 = "There's no problem!\nPlease choose your username.\nPlease be careful that you will NOT be able to change it later!";
        labels.easyStep3 = "The last step!\nSet a password to protect your account!";
        labels.expired_revision_title = "Expired periodical revision";
        labels.expired_revision_info = "The truck's periodical revision has expired and cannot longer continue, it is mandatory to call for a support service. The repairs will cost more and will take longer than in your personal service.";
        // The alert about several trucks names one truck through %plate%, while the title and info
        // above it carry no token.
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
        // Hint texts are set only for driving styles 1, 3 and 4; nothing here sets a hint field
        // for 0, 2 or 5.
        labels.driving_style1_info = "Low fuel consumption!";
        labels.driving_style3_info = "High risk of accidents!";
        labels.driving_style4_info = "High risk of accidents and fines!\nIt is not recommended to use it for a long time";
        labels.no_service_trucks = "There are no trucks with issued found!";
        labels.last_revision_raport = "Last revision report";
        labels.unknown_error = "Please, try again!";
        labels.spent_wages = "Wages paid";
        labels.spent_vtp = "Used VTP";
        // Reuses the %time% token of ago_time, so one replacement key serves both strings.
        labels.seasson_end_in = "The seasson is ending after %time%";
        labels.cheaper_via_paypal = "Cheaper VTP if you buy using PayPal";
        labels.exchange_money_text = "Exchange your VTPoints into game money!";
        // The 25 VTP reward is fixed text, like the 10 VTP in ask_for_email.
        labels.rate_game_text = "Rate the game and receive 25 VTP!";
        // The last assignment: rate_game_message is the short heading next to the longer
        // rate_game_text, and after this line every field written by applyLabels holds its English
        // value.
        labels.rate_game_message = "Rate the game!";
    }
}
