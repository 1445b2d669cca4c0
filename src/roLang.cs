/*
 * Fills a shared table of Romanian interface text and unit abbreviations, which other code reads
 * from static fields and arrays on labels. There are two public entry points. applyStartLang fills
 * the table and then writes three button captions through the lb instance. applyGameLang first
 * picks metric or imperial unit names from _ENV.metric and then fills the same table. Each call
 * overwrites earlier values, so readers see whatever was written last. The arrays are written by
 * index and not created here, so they must already exist with enough slots before either entry
 * runs.
 */
using UnityEngine;

/// <summary>
/// A Unity component with no per-frame logic. It only acts when something calls one of its public
/// methods, and it holds no state of its own apart from the lb reference.
/// </summary>
public class roLang : MonoBehaviour
{
    /// <summary>
    /// Instance whose button members get literal captions in applyStartLang. Unity serializes
    /// public fields, so this can be wired in the inspector. It has to be set before applyStartLang
    /// runs, or the write to LOGIN_BUTTON throws a NullReferenceException. applyGameLang never
    /// touches it.
    /// </summary>
    public labels lb;


    /// <summary>
    /// Start-screen entry. It fills the full table but never calls applyUnit, so the six unit
    /// fields keep whatever they held before, which may be their defaults if applyGameLang has not
    /// run yet.
    /// </summary>
    public void applyStartLang()
    {
		applyLabels();
        // These captions are literals, not copies of labels.login or labels.create_new.
        // "AUTENTIFICA" here differs from "AUTENTIFICA-TE" in labels.login, so editing one does
        // not change the other.
        lb.LOGIN_BUTTON.text = "AUTENTIFICA";
        lb.JOIN_BUTTON.text = "CONT NOU";
        lb.ABOUT_BUTTON.text = "Despre";
    }

    /// <summary>
    /// In-game entry: units first, then the full text table. Neither step reads what the other
    /// writes, so the order carries no data dependency. Running both makes sure units and text come
    /// from the same call.
    /// </summary>
    public void applyGameLang()
    {
        applyUnit();
        applyLabels();
    }

    /// <summary>
    /// Chooses one of two sets of six unit strings. Both branches assign the same six fields, so
    /// switching _ENV.metric and calling again leaves no stale unit from the earlier choice.
    /// </summary>
    void applyUnit()
    {
        // Example: with _ENV.metric true, dUnit becomes "km" and consUnit "L/100KM". With false
        // they become "mi" and "MPG". Only text changes here, and no numeric value is converted.
        if (_ENV.metric)
        {
            labels.dUnit = "km";
            labels.sUnit = "km/h";
            labels.lUnit = "L";
            labels.tUnit = "T";
            labels.vUnit = "m3";
            // Metric consumption is volume per distance, where lower is better. The imperial "MPG"
            // below is distance per volume, where higher is better. Any value shown next to these
            // labels has to follow the same convention, not just a unit factor.
            labels.consUnit = "L/100KM";
        }
        else
        {
            labels.dUnit = "mi";
            labels.sUnit = "mph";
            labels.lUnit = "GAL";
            labels.tUnit = "LBS";
            labels.vUnit = "ft3";
            labels.consUnit = "MPG";
        }
    }

    /// <summary>
    /// Writes every text field and array slot on labels in one pass, with no branching. A second
    /// call rewrites the same values. Arrays are filled by index, so each must already be allocated
    /// with at least the highest index used below.
    /// </summary>
    void applyLabels()
    {
        // Needs driving_styles to hold at least six slots (0 to 5). A shorter array throws
        // IndexOutOfRangeException here, before any later label is set.
        labels.driving_styles[0] = "SOFERUL SE ODIHNESTE";
        labels.driving_styles[1] = "OPRIT";
        labels.driving_styles[2] = "CONDUS ECONOMIC";
        labels.driving_styles[3] = "CONDUS NORMAL";
        labels.driving_styles[4] = "CONDUS AGRESIV";
        labels.driving_styles[5] = "CONDUS PESTE LIMITA";

        // Both login and create_new get their own text. Later fields such as select and assign, or
        // before and forward, share identical Romanian text but stay separate fields, so each must
        // be edited on its own.
        labels.login = "AUTENTIFICA-TE";
        labels.username = "Utilizator";
        labels.password = "Parola";
        labels.password_confirm = "Confirma Parola";
        labels.create_new = "Cont nou";
        labels.forgot_password = "Parola uitata?";
        labels.new_account = "Cont nou!";
        labels.already_registered = "Deja inregistrat?";
        labels.email = "E-Mail";
        labels.select = "Selecteaza";
        labels.select_city_headqarter = "Unde doresti sa iti infiintezi sediul?";
        labels.name_your_company = "Cum se va numi firma ta?";
        labels.company_name = "Nume Firma";
        // currency is set before bank_info and bank_daily_rate further down, which concatenate its
        // current value. If this line moved below them, they would be built from the previous
        // currency text.
        labels.currency = "EUR";
        labels.day = "zi";
        labels.days = "zile";
        labels.months = "luni";
        labels.hours = "ore";
        labels.hour = "ora";
        labels.minutes = "minute";
        labels.min = "min";
        labels.now = "Acum";
        labels.ok = "OK";
        labels.gas_station = "Benzinarie";
        labels.accountancy = "Contabilitate";
        labels.warehouse = "Depozit";
        labels.garage = "Garaj";
        labels.partnership = "Parteneriat";
        labels.headquarter = "Sediu Central";
        labels.dispatcher = "Dispecer";
        labels.service = "Service";
        labels.coffe_house = "Cafenea";
        labels.training = "Instruire";
        // building_array is filled from index 1 to 10, and slot 0 is never written here. The array
        // needs at least eleven slots, and slot 0 keeps whatever value it had before.
        labels.building_array[1] = "Sediul Central";
        labels.building_array[2] = "Garajul";
        labels.building_array[3] = "Dispeceratul";
        labels.building_array[4] = "Instruirea";
        labels.building_array[5] = "Service-ul";
        labels.building_array[6] = "Benzinaria";
        labels.building_array[7] = "Parteneriatul";
        labels.building_array[8] = "Depozitul";
        labels.building_array[9] = "Contabilitatea";
        labels.building_array[10] = "Cafenea";
        labels.level = "Nivel";
        labels.notifications = "Notificari";
        labels.history_transactions = "Istoric Tranzactii";
        labels.before = "Inainte";
        labels.after = "Dupa";
        // The clock-related labels are left as English words, unlike the surrounding Romanian
        // entries.
        labels.clock = "Clock";
        labels.clocks = "Clocks";
        labels.clock_points = "Clock points";
        labels.next_clock_point_afer = "Urmatorul clock point peste";
        labels.full_of_clock_points = "Rezerva clock points plina";
        // "CP" is the Romanian abbreviation used in place of hp for engine power.
        labels.hp = "CP";
        labels.used_truck = "Camioane folosite";
        labels.new_truck = "Camioane noi";
        labels.buy_used_truck = "Cumpara camioane folosite";
        labels.buy_new_truck = "Cumpara camioane noi";
        labels.odometer = "Rulaj";
        labels.consumption = "Consum";
        labels.engine = "Motor";
        labels.pollution = "Poluare";
        labels.capacity = "Capacitate";
        labels.tank = "Rezervor";
        labels.confort = "Confort";
        labels.mechanical = "Mecanica";
        labels.mechanics = "Mecanici";
        labels.year_prod = "An fabricatie";
        labels.buy = "Cumpara";
        labels.location = "Locatie";
        labels.next_control = "Revizie";
        labels.eta = "ETA";
        labels.upgrade = "UPGRADE";
        labels.upgrade_cost = "Cost upgrade";
        labels.details = "Detalii";
        labels.drivers = "Soferi";
        labels.drivers_on_duty = "Soferi la datorie";
        labels.free_drivers = "Soferi liberi";
        labels.contracts = "Contracte";
        labels.free_trucks = "Camioane libere";
        // Holds two tokens, %building% and %level%. They stay literal in the stored string.
        // Nothing in this class substitutes them, so the code that shows this text has to replace
        // both.
        labels.upgrade_building_mandatory = "Imbunatateste %building% la nivelul %level%.";
        labels.working_time = "Timp de lucru";
        labels.finish_now = "FINALIZEAZA ACUM";
        labels.finished = "FINALIZAT";
        labels.are_you_hurry = "Te grabesti?";
        // The embedded "\n" puts the cost line on its own row, and %vtp% stays as a literal token
        // for the amount.
        labels.pay_diamonds_speed_up_ask = "Puteti anula timpul necesar de asteptare. \n Cost necesar: %vtp% VTP";
        labels.driver_blocked_for = "Soferul este blocat pentru urmatorul motiv:";
        labels.mechanic_blocked_for = "Mecanicul este blocat pentru urmatorul motiv:";
        labels.truck_blocked_for = "Camionul este blocat pentru urmatorul motiv:";
        labels.name = "Nume";
        labels.total_distance = "Distanta totala";
        labels.wage = "Salariu";
        labels.licenses = "Licente";
        labels.fire_driver = "Concediaza";
        labels.fire_driver_title = "Concediaza sofer";
        labels.fire_mechanic_title = "Concediaza mecanic";
        labels.sell_truck_title = "Vinde camion";
        labels.sell_trailer_title = "Vinde trailer";
        labels.unregister_truck_title = "Radiaza camion";
        // The *_ask strings are confirmation questions that pair with the *_title strings above.
        // The sell variants below also carry a %money% token for the sale amount.
        labels.fire_driver_ask = "Esti sigur ca doresti sa concediezi acest sofer?";
        labels.fire_mechanic_ask = "Esti sigur ca doresti sa concediezi acest mecanic?";
        labels.sell_truck_ask = "Esti sigur ca doresti sa vinzi acest camion?\nVei primi suma de %money%";
        labels.sell_trailer_ask = "Esti sigur ca doresti sa vinzi acest trailer?\nVei primi suma de %money%";
        // This is the only unregister text. Unlike the sell prompts it has no token, so the
        // message is the same for every truck.
        labels.unregister_truck_ask = "Prin radierea camionului, vei anula numarul de inmatriculare fiind necesara o alta inregistrare.\nContinui radierea camionului?";
        labels.jobs = "Angajare";
        labels.hire = "Angajeaza";
        labels.trucks = "Camioane";
        labels.truck = "Camion";
        labels.trailers = "Trailere";
        labels.care = "Intretinere";
        labels.waiting_time = "Timp de asteptare";
        labels.remove_waiting_time = "Elimina timp de asteptare";
        labels.trucks_list = "Lista Camioane";
        labels.active_trucks = "Camioane active";
        labels.register_plate_title = "Inmatriculare camion";
        labels.register_plate = "Inmatriculare";
        labels.unregister_plate = "Radiere";
        labels.used_trucks = "Camioane folosite";
        labels.new_trucks = "Camioane noi";
        labels.custom_plate = "Numar preferential";
        labels.random_plate = "Numar aleator";
        // Mixes a literal question with a %vtp% price token and a line break. The price therefore
        // comes from whatever fills the token, not from this text.
        labels.ask_for_random_plate = "Doresti inmatricularea cu un numar preferential, sau unul aleator?\nNumarul preferential este taxat cu %vtp% VTP si nu necesita timp de asteptare!";
        // get_random_plate asks for a plate number to be typed in, despite its name. The text is
        // applied as written.
        labels.get_random_plate = "Introduceti numarul de inmatriculare:";
        labels.select_driver = "Selectati soferul:";
        labels.get_off_driver_title = "Eliberare sofer";
        labels.get_off_driver_ask = "Doresti ca soferul sa paraseasca acest camion?";
        labels.hurry_up = "Grabeste";
        labels.sell = "Vinde";
        labels.buy_new_trailer = "Cumpara trailer";
        labels.available_trailers = "Trailere disponibile";
        labels.attached = "Atasat!";
        labels.detach_trailer = "Detaseaza trailer";
        labels.detach_trailer_ask = "Doresti sa detasezi acest trailer?";
        labels.premium_table = "Tabel Premium";
        labels.map = "Harta";
        labels.load = "Incarca";
        labels.unload = "Descarca";
        labels.routing = "RUTEAZA";
        labels.switch_drivers = "SCHIMBA SOFERI";
        labels.route = "RUTA";
        labels.energy = "Energie";
        labels.time = "Timp";
        labels.send = "Trimite";
        labels.no_transports_here = "NICIUN TRANSPORT DISPONIBIL IN ACEST ORAS";
        labels.ask_for_loading = "Doresti sa incarci camionul si sa il trimiti in orasul de descarcare?";
        labels.driving_time = "Timp de condus";
        labels.total_time = "Timp total";
        labels.worked_hours = "Ore lucrate";
        labels.average_speed = "Viteza medie";
        labels.money_received = "Bani primiti";
        labels.experience_share = "Evolutie experienta";
        labels.damage_cargo = "Avarii marfa";
        labels.service_needed = "Service necesar";
        // The two revision texts use different tokens, %days% and %hours%. The matching one must
        // be replaced depending on which string is chosen.
        labels.revision_after_days = "Revizie peste %days% zile";
        labels.revision_after_hours = "Revizie peste %hours% ore";
        labels.revision_expired = "Revizie expirata!";
        labels.start_revision = "Incepe revizia";
        // mechanic_condition needs at least six slots. The texts run from "unknown" at 0 through
        // "not working" and "urgent service" to "very good" at 5, so a higher index means a better
        // state.
        labels.mechanic_condition[0] = "Necunoscut";
        labels.mechanic_condition[1] = "Nefunctional";
        labels.mechanic_condition[2] = "Service urgent";
        labels.mechanic_condition[3] = "Service recomandat";
        labels.mechanic_condition[4] = "Stare buna";
        labels.mechanic_condition[5] = "Stare foarte buna";
        labels.repairs = "Reparatii";
        labels.repair = "Repara";
        labels.price = "Pret";
        labels.mechanics_needed = "Mecanici necesari";
        labels.replace = "Inlocuieste";
        labels.replace_part = "Inlocuieste piesa";
        labels.not_reparable = "Aceasta piesa nu poate fi reparata.";
        // assign gets the same text as select above, but they are distinct fields.
        labels.assign = "Selecteaza";
        labels.unassign = "Deselecteaza";
        labels.diamonds = "VTP";
        labels.incorect_mechanics_number = "Numarul mecanicilor selectati nu este potrivit.";
        labels.fuel_tanks = "Rezervoare";
        labels.fuel_tank = "Rezervor";
        labels.fuel_left = "Ramas";
        labels.refill = "Alimenteaza";
        labels.available_trucks = "Camioane disponibile";
        labels.fuel = "Combustibil";
        labels.infos = "INFORMATII";
        // The lvl0_* texts describe buildings at level 0. Each is a plain string with no token.
        labels.lvl0_warning = "Aceasta cladire va fi functionala dupa care o ridici cel putin la nivelul 1.";
        labels.lvl0_gas_station = "Benzinaria poate fi folosita pentru achizitia in cantitati industriale de motorina la un pret scazut astfel incat sa poti alimenta camioanele din sediu.";
        labels.lvl0_service = "Odata deschis service-ul vei putea angaja mecanici care vor face revizii, reparatii sau inlocui piese defecte ale camioanelor.";
        labels.lvl0_warehouse = "Odata construit depozitul-ul vei putea achizitiona camioane pentru oras, sa aduci marfa in depozit pe care o vei distribui mai departe catre depozitele locale.";
        // The twenty-day season length is literal text here, not read from any value.
        labels.lvl0_partnership = "Parteneriatul va permite sa va dezvoltati aliante cu mai multi jucatori pentru a debloca impreuna misiuni. Misiunile fac parte din diferite sezoane, care dureaza 20 zile fiecare.";
        labels.lvl0_coffeehouse = "In cafenea te vor vizita prietenii tai. Acestia vor cumpara cafele, iar cu banii castigati vei putea debloca diferite beneficii.";
        labels.no_registered_trucks_with_driver = "Nu exista camioane inmatriculate cu soferi atasati!";
        labels.no_trucks_in_headquarter = "Nu exista camioane aflate in sediu.";
        labels.no_trucks_in_gas_station = "Nu exista camioane aflate in sediu care au nevoie de motorina!";
        labels.no_trucks = "Nu exista camioane!";
        labels.no_trucks_available = "NU AI NICIUN CAMION DISPONIBIL";
        labels.no_trucks_available_supplier_info = "Camioanele trebuie sa nu fie in cursa sau incarcate si trebuie sa aibe atasat un sofer si un trailer compatibil";
        labels.no_drivers = "Nu exista soferi!";
        labels.no_drivers_same_rating = "Nu exista soferi liberi cu rating cel putin egal!";
        labels.no_mechanics = "Nu exista mecanici!";
        labels.no_free_mechanics = "Nu exista mecanici disponibili!";
        labels.no_trailers = "Nu exista trailere!";
        // The "\n" splits these short badge texts over two lines.
        labels.wrong_trailer = "TRAILER\nINCOMPATIBIL";
        labels.trailer_needed = "TRAILER\nNECESAR";
        // Uses the short token %h%, not the %hours% token used in revision_after_hours.
        labels.expire_in_hours = "Expira in %h% ore";
        labels.expired = "Expirat";
        labels.cargos = "Marfuri";
        labels.transports = "Transporturi";
        labels.suppliers = "Furnizori";
        labels.close_supplier = "FURNIZOR APROPIAT";
        labels.transport_to_city = "TRANSPORTA\nIN ORAS";
        // The spaces on both sides of "\n" stay in the text, so each line gets a leading or
        // trailing space.
        labels.find_supplier = "CAUTA \n FURNIZOR";
        labels.not_needed = "NU ESTE \n NECESAR";
        labels.supplier_info = "Camionul va fi trimis catre cel mai apropiat furnizor al transportului ales fata de sediul tau.\n\nAutomat acesta va fi incarcat si va fi trimis sa descarce marfa in depozitul din sediul tau.\n\nDupa descarcare, va trebui sa folosesti un camion mic de oras pentru a transporta marfa descarcata in depozitul tau catre compania locala in interiorul orasului.\n\nPlata transportului se va face la finalizarea transportului catre companiile locale.";
        labels.incompatible_distribution = "* Distributia in acest trailer nu permite o estimare";
        labels.no_long_trucks_with_driver_in_route = "Nu aveti niciun camion in cursa.";
        labels.beneficiary = "BENEFICIAR";
        labels.no_city_trucks_available = "NU AI NICIUN CAMION DE ORAS DISPONIBIL";
        labels.no_city_drivers_available = "NU AI NICIUN SOFER LIBER";
        labels.demand_info = "Aveti nevoie de un camion mic de oras si un sofer disponibil pentru a transporta marfa din depozit catre beneficiari.\nDupa finalizarea transportului, soferul returneaza camionul la sediu si va deveni automat disponibil.";
        labels.no_warehouse_storage_title = "NU AI NICIO MARFA IN DEPOZIT!";
        labels.no_warehouse_storage_info = "Trebuie adusa marfa cu un camion mare in depozit de la un furnizor.\nApoi trebuie transportata din depozit cu un camion de oras catre companiile locale.";
        labels.emergency_service = "SERVICE\nURGENT";
        labels.emergency_service_title = "SERVICE DE URGENTA";
        labels.emergency_service_info = "Camionul este defect pe traseu si nu mai poate continua, este obligatorie chemarea unui serviciu de asistenta.\nReparatiile vor costa mai mult si vor necesita mai mult timp decat in service-ul propriu.";
        labels.drivers_no_upgrades = "SOFERUL ESTE INSTRUIT LA MAXIM!";
        labels.mechanics_no_upgrades = "MECANICUL ESTE INSTRUIT LA MAXIM";
        labels.fragile = "Fragile";
        labels.danger = "Inflamabile";
        labels.oversized = "Agabaritice";
        // %time% is the only token here. The same token appears again in seasson_end_in further
        // down.
        labels.ago_time = "Acum: %time%";
        labels.one_minute = "Un minut";
        labels.one_hour = "O ora";
        labels.one_day = "O zi";
        labels.private_messages = "Mesaje private";
        labels.send_message = "Trimite mesaj";
        labels.write_message = "Scrie mesaj ...";
        labels.no_messages = "NU AI NICIUN MESAJ!";
        labels.old = "Vechime";
        labels.city = "Oras";
        labels.country = "Tara";
        labels.money = "Bani";
        labels.levels = "Nivele";
        labels.reputation = "Reputatie";
        labels.page = "Pagina";
        labels.forward = "Inainte";
        labels.backward = "Inapoi";
        labels.partnerships = "Parteneriate";
        labels.current_season = "Sezon curent";
        labels.seasons = "Sezoane";
        labels.you = "Tu";
        labels.ask_return_route_title = "INTOARCERE DIN RUTA";
        labels.ask_return_route_info = "Camionul va fi intors inapoi in orasul din care a plecat.";
        labels.closest_supplier = "Cel mai apropiat furnizor:";
        labels.truck_location = "Locatia camionului:";
        labels.claim = "OBTINE";
        labels.claimed = "OBTINUT";
        // Starts with a space and breaks the line after the first word. Both are part of the
        // stored text.
        labels.too_early_member = " MEMBRU\nPREA NOU";
        labels.invitations = "Invitatii";
        labels.requests = "Cereri";
        labels.part_name = "Nume parteneriat";
        labels.receive_requests = "Primeste cereri";
        labels.profile_message = "Mesaj profil";
        labels.save_settings = "Salveaza setari";
        labels.open_new_part = "DESCHIDE PARTENERIAT NOU";
        labels.no_invitations_received = "Nu ai fost invitat in niciun parteneriat!";
        labels.no_requests_sent = "Nu ai trimis nicio cerere pentru inscriere in parteneriate!";
        labels.no_invitations_sent = "Nu este trimisa nicio invitatie!";
        labels.no_requests_received = "Nu este primita nicio cerere!";
        labels.administrator = "Administrator";
        labels.wildcards = "Wildcarduri";
        labels.members = "Membrii";
        labels.members_list = "Lista Membrii";
        labels.invitations_sent = "Invitatii trimise";
        labels.requests_received = "Cereri primite";
        labels.invite_member = "Invita jucator";
        labels.season = "Sezon";
        labels.settings = "Setari";
        labels.leave_partnership = "Paraseste parteneriatul";
        labels.leave_partnership_info = "Esti sigur ca doresti sa parasesti parteneriatul?";
        labels.delete_part_warning = "Esti sigur ca doresti sa stergi parteneriatul?\nAceasta actiune este ireversibila!\nPentru confirmare, tastati parola:";
        labels.delete_part_button = "STERGE PARTENERIAT";
        labels.i_want_to_delete_part = "DORESC SA STERG PARTENERIATUL";
        labels.nickname = "Nickname";
        labels.manage_members = "Editeaza Membrii";
        labels.activate_wildcards = "Activeaza Wildcarduri";
        labels.edit_settings = "Editeaza Setari";
        labels.fire_member = "CONCEDIAZA";
        labels.fire_member_warning = "Esti sigur ca doresti sa concediezi acest jucator din parteneriat?";
        labels.tax_duty = "Impozit";
        labels.next_tax = "Urmatorul impozit";
        labels.pay = "Plateste";
        labels.postpone = "Amana";
        labels.postpone_tax = "Amana impozit";
        // "5%" is a plain percent sign next to normal words, not a token. It has no closing
        // percent sign and no name between the signs.
        labels.postpone_warning = "Ai posibilitatea de a amana plata impozitului cu o saptamana.\nSaptamana viitoare vei plati impozitul actual cu o penalizare de 5% + impozitul la momentul respectiv.";
        labels.statistics = "Statistici";
        labels.bank = "Banca";
        labels.add_friend = "ADAUGA PRIETEN";
        labels.reject_friend = "ANULEAZA CERERE";
        labels.accept_friend = "ACCEPTA PRIETEN";
        labels.delete_friend = "STERGE PRIETEN";
        labels.table = "Masa";
        labels.friends = "Prieteni";
        labels.collect = "Colecteaza";
        labels.benefits = "BENEFICII";
        labels.selected_trucks_different_cities = "Camioanele selectate trebuie sa se afle in acelasi oras!";
        labels.selected_trucks_has_cargo = "Cel putin unul din camioanele selectate, este deja incarcat.";
        labels.selected_trucks_city_trucks = "Cel putin unul din camioanele selectate, este camion de oras.";
        labels.selected_trucks_in_route = "Cel putin unul din camioanele selectate este in ruta!";
        labels.selected_trucks_needs_unload = "Cel putin unul din camioane trebuie sa descarce marfa!";
        labels.selected_trucks_blocked = "Cel putin unul din camioanele selectate este blocat!";
        labels.selected_trucks_no_trailer = "Cel putin unul din camioanele selectate nu are trailer atasat.";
        labels.selected_trucks_no_loaded = "Cel putin unul din camioanele selectate nu este incarcat!";
        labels.selected_trucks_to_demand_city = "Cel putin unul din camioanele selectate se indreapta spre descarcare!";
        labels.selected_trucks_no_demand_city = "Cel putin unul din camioanele selectate nu se afla in orasul de descarcare!";
        labels.selected_trucks_no_route = "Cel putin unul din camioanele selectate nu se afla in ruta!";
        labels.selected_trucks_no_second_driver = "Cel putin unul din camioanele selectate nu are doi soferi!";
        labels.selected_trucks_blocked_driver = "Cel putin un sofer care trebuie schimbat este blocat!";
        // Has two tokens, %money% and %exp%, in one string. Both need replacing before display.
        labels.selected_trucks_unloaded = "Ai descarcat camioanele. Castiguri: %money% Experienta: %exp%";
        labels.change_headquarter = "SCHIMBA SEDIU";
        labels.exchange_money = "SCHIMBA BANI";
        labels.increase_legal_speed = "RIDICA VITEZA LEGALA";
        labels.auto_switch_drivers = "SCHIMBA SOFERII AUTOMAT";
        labels.fast_sleep_driver = "ODIHNESTE SOFERI";
        labels.direct_hire = "ANGAJEAZA DIRECT";
        labels.buy_trucks = "CUMPARA CAMIOANE";
        labels.exchange = "Schimba";
        // The 250 amount is literal text, unlike the %price% token in the premium offers below.
        labels.change_headquarter_info = "Ai posibilitatea de a schimba sediul companiei si numele acesuia pentru 250 VTP.\nDaca ai marfa in depozit, aceasta va fi eliminata!";
        labels.sounds = "Sunete";
        labels.music = "Muzica";
        labels.current_password = "Parola curenta";
        labels.new_password = "Parola noua";
        labels.confirm_password = "Confirma parola noua";
        labels.save = "SALVEAZA";
        labels.reset_account = "RESETEAZA CONT";
        labels.new_passwords_are_different = "Cele doua parole nu coincid!";
        labels.new_passwords_too_short = "Parola noua este prea scurta";
        labels.keep_account = "PASTREAZA CONTUL";
        labels.reset_account_title = "VRETI SA ITI RESETEZI CONTUL?";
        labels.reset_account_info = "Aceasta actiune actiune este ireversibila.\nPrin resetarea contului, vei pierde toate camioanele, cladirile si toti angajatii.\nVei reincepe jocul de la inceput. VTP - urile si optiunile premium se vor pastra.\nPentru confirmare, tasteaza-ti parola: ";
        labels.wrong_password = "Parola curenta este gresita!";
        labels.reseted_account = "CONTUL ESTE RESETAT!\nTrebuie sa te reloghezi!";
        labels.exit_game = "INCHIDE JOCUL";
        // Each premium offer comes in a buy form with %price%, and an extend form that adds %days%
        // for the remaining period. All six strings hold literal percent figures such as "10%"
        // beside the tokens.
        labels.buy_premium_table = "Tabelul premium va usureaza vizualizarea camioanelor, va permite gestionarea mai multor camioane in acelasi timp si ve ofera mai multe stiluri de condus.\nPret: %price% VTP/30 zile";
        labels.extend_premium_table = "Tabelul premium va usureaza vizualizarea camioanelor si va permite gestionarea mai multor camioane in acelasi timp si ve ofera mai multe stiluri de condus.\nAi deja acest serviciu activat pentru %days% zile. Doresti sa prelungesti?\nPret: %price% VTP/30 zile";
        labels.buy_premium_drivers = "Acest serviciu va permite inlocuirea automata soferilor in echipaj in momentul in care unul din ei este prea obosit. De semenea soferii vor obosi cu 10% mai greu\nPret: %price% VTP/30 zile";
        labels.extend_premium_drivers = "Acest serviciu va permite inlocuirea automata soferilor in echipaj in momentul in care unul din ei este prea obosit. De semenea soferii vor obosi cu 10% mai greu\nAi deja acest serviciu activat pentru %days% zile. Doresti sa prelungesti?\nPret: %price% VTP/30 zile";
        labels.buy_premium_speed = "Acest serviciu permite rularea camioanelor cu o viteza de 10% mai mare. (Pentru primele trei stiluri de condus nu se primeste amenda)\nPret: %price% VTP/30 zile";
        labels.extend_premium_speed = "Acest serviciu permite rularea camioanelor cu o viteza de 10% mai mare. (Pentru primele trei stiluri de condus nu se primeste amenda)\nAi deja acest serviciu activat pentru %days% zile. Doresti sa prelungesti?\nPret: %price% VTP/30 zile";
        labels.no_table_actived = "TABELUL PREMIUM NU ESTE ACTIV";
        labels.activate = "ACTIVEAZA";
        // The 75% threshold is only text here. Nothing in this class applies it.
        labels.fast_sleep_info = "Poti odihni instant soferii cu energia sub 75% din lista de camioane active.";
        // hire_directly repeats the text of direct_hire above, and the two are kept as separate
        // fields.
        labels.hire_directly = "ANGAJEAZA DIRECT";
        labels.gender_neselected = "GEN NESELECTAT";
        labels.job_type_neselected = "JOB NESELECTAT";
        labels.rating_neselected = "RATING NESELECTAT";
        labels.male = "Barbat";
        labels.female = "Femeie";
        labels.driver = "Sofer";
        labels.mechanic = "Mecanic";
        labels.job_surname = "Nume";
        labels.job_name = "Prenume";
        labels.random_name_info = "Nu completa, pentru a primi nume aleator.";
        labels.long_haul = "Cursa lunga";
        labels.level_limit = "Limita nivel";
        labels.drivers_on_trucks = "Soferi pe camion";
        labels.next_level = "Nivelul urmator";
        labels.last_advenced_hired_driver = "Ultimul sofer avansat";
        labels.last_advenced_truck_bought = "Ultimul camion avansat";
        labels.long_haul_trucks = "Camioane de cursa lunga";
        labels.city_trucks = "Camioane de oras";
        labels.in_route = "In cursa";
        labels.stopped_trucks = "Oprite pe traseu";
        labels.in_city = "In oras";
        labels.loaded_trucks = "Incarcate";
        labels.actual_level_execution_time = "Timp executie nivel actual";
        labels.next_level_execution_time = "Timp executie nivel urmator";
        labels.hired_mechanics = "Mecanici angajati";
        labels.busy_mechanics = "Mecanici ocupati";
        labels.trucks_in_garage = "Camioane in garaj";
        labels.last_advenced_mechanic_bought = "Ultimul mecanic avansat";
        labels.current_level_fuel = "Combustibil nivel actual";
        labels.next_level_fuel = "Combustibil nivel urmator";
        labels.needed_fuel = "Combustibil necesar";
        labels.members_limit = "Limita membrii";
        labels.members_joined = "Membrii inscrisi";
        labels.next_level_members = "Membrii nivel urmator";
        labels.position = "Pozitie";
        labels.experience = "Experienta";
        labels.activated_wildcards = "Wildcarduri active";
        labels.deposit_aprox_limit = "Limita depozit (aprox)";
        labels.deposited = "Depozitat";
        labels.next_level_limit = "Limita nivel urmator";
        labels.to_supplier = "Spre furnizor";
        labels.to_deposit = "Spre depozit";
        labels.tax_current_level = "Impozit nivel actual";
        labels.tax_next_level = "Impozit nivel urmator";
        labels.all_paid_taxes = "Impozite platite";
        labels.current_level_seats = "Scaune nivel actual";
        labels.current_level_friends = "Prieteni nivel actual";
        labels.next_level_seats = "Scaune nivel urmator";
        labels.next_level_friends = "Prieteni nivel urmator";
        labels.sold_coffees = "Cafele vandute";
        labels.last_15_mins = "Ultimele 15 minute";
        labels.last_24_hours = "Ultimele 24 ore";
        // tutorial is filled from 0 to 25, so it needs at least 26 slots. Entry 1 carries a
        // %company% token for the company name.
        labels.tutorial[0] = "Salut!\nEu voi fi instructorul tau de Virtual Truck Manager.\nHai sa incepem!";
        labels.tutorial[1] = "Tocmai ti-ai infiintat compania\n%company%";
        labels.tutorial[2] = "Esti responsabil cu administrarea companiei si sa transporti marfa utilizand soferii si camioanele tale!";
        labels.tutorial[3] = "Acum hai sa cumparam primul camion si sa angajam soferii care vor conduce camionul tau!";
        labels.tutorial[4] = "Intram in sediul central pentru a angaja doi soferi!";
        labels.tutorial[5] = "Angajeaza 2 soferi!\nVor lucra amandoi in echipaj pe camionul pe care il vom cumpara!";
        labels.tutorial[6] = "Mergem la garaj pentru a cumpara un camion!";
        labels.tutorial[7] = "Vom intra in garaj pentru a cumpara un camion si un trailer!";
        labels.tutorial[8] = "De 4 ori pe zi apar camioane mai bune la vanzare, dar primul camion este disponibil mereu.";
        labels.tutorial[9] = "Acum e momentul sa cumparam un trailer pe care-l vom folosi sa incarcam marfa";
        labels.tutorial[10] = "Pentru incepatori, este recomandata frigorifica!\nVei gasi cel mai usor transporturi pentru acest trailer!";
        labels.tutorial[11] = "Aici este lista ta de camioane. Hai sa atasam trailerul nou cumparat la camion!";
        labels.tutorial[12] = "Aici iti administrezi camionul pe care l-ai selectat. \nIn primul rand, vom atasa trailerul!";
        labels.tutorial[13] = "Acum va trebui sa punem pe camion soferii pe care i-am angajat mai devreme.";
        labels.tutorial[14] = "Pe un camion de cursa lunga, ai posibilitatea de a pune doi soferi, care vor lucra impreuna in echipaj!";
        labels.tutorial[15] = "Camionul nu poate circula legal daca acesta nu este inmatriculat!";
        // The 25 figure is literal text, not a token. It also appears in rate_game_text further
        // down.
        labels.tutorial[16] = "Numerele preferentiale costa 25 VTP prima inmatriculare este gratuita!";
        labels.tutorial[17] = "Camionul si soferii sunt pregatiti!\nImediat plecam la drum!";
        labels.tutorial[18] = "In Dispecerat vom administra rutele si transporturile camioanelor de cursa lunga.";
        labels.tutorial[19] = "Ai posibilitatea de a pleca gol, sau sa incarci si marfa pentru a o transporta!";
        labels.tutorial[20] = "Atunci cand un sofer oboseste, apasand pe acestia, vei putea sa-i interschimbi pentru a conduce cel odihnit!";
        labels.tutorial[21] = "Acum porneste camionul.\nMai tarziu, din tabelul premium vei avea posibilitatea de a folosi mai multe stiluri de condus!";
        labels.tutorial[22] = "FELICITARI!\nAi parcurs intregul tutorial!Acum urmeaza sa descoperi singur restul jocului!";
        labels.tutorial[23] = "Soferul va pleca in doua minute iar tu ii vei putea urmari activitatea!";
        labels.tutorial[24] = "Foarte multe surprize te asteapta, si multe se deblocheaza in continuare pe parcurs!";
        labels.tutorial[25] = "Tot care sa nu uiti... Camioanele de rating 1 au nevoie de o revizie la fiecare 15 zile. Iti recomand construirea service-ului!";
        labels.no_fragile_license = "Cel putin unul dintre soferi nu are licenta pentru transporturi fragile. (Inclusiv soferii care se odihnesc)";
        labels.no_danger_license = "Cel putin unul dintre soferi nu are licenta pentru transporturi inflamabile. (Inclusiv soferii care se odihnesc)";
        labels.no_oversized_license = "Cel putin unul dintre soferi nu are licenta pentru transporturi agabaritice. (Inclusiv soferii care se odihnesc)";
        labels.unit = "unitate";
        labels.contact_us = "SCRIE-NE";
        labels.contact_us_text = "In cazul in care doresti sa ne transmiti ceva, poti deschide un ticket.\nTe rog sa folosesti emailul pe care-l ai asociat cu contul si sa incluzi in mesaj username-ul!";
        labels.leaderboard = "CLASAMENT";
        labels.load_power = "Putere tractare";
        labels.auto_refill = "Auto Alimentare";
        labels.level_limit_routed = "Rute active nivel actual";
        labels.next_level_limit_routed = "Rute active nivel urmator";
        labels.too_old_version = "Avem o versiune mai noua";
        labels.you_must_upgrade = "Aceasta versiune este prea veche si trebuie actualizata!";
        labels.you_should_upgrade = "Va recomandam sa actualizati jocul la o varianta mai noua!";
        labels.more_available_after = "Mai multe disponibile peste: ";
        // The easyStep texts are written like the rest, and their numbering exists only in the
        // field names.
        labels.easyStep1 = "Salut! Pare sa fie prima data pe acest joc!\nAi deja un cont?";
        labels.easyStep2 = "Nu-i nicio problema!\nAlegeti atunci un nume.\nAi grija, ca nu il vei putea schimba ulterior!";
        labels.easyStep3 = "Ultimul pas!\nSeteaza - ti o parola pentru a-ti proteja contul!";
        labels.yes_i_have_acc = "DA, am cont!";
        labels.no_i_dont_have = "NU, dar doresc!";
        labels.next = "Continua";
        labels.cancel = "Anuleaza";
        labels.remind_me = "Tine-ma minte";
        labels.expired_revision_title = "Revizie expirata";
        labels.expired_revision_info = "Camionul are revizia expirata si nu mai poate continua, este obligatorie chemarea unui serviciu de asistenta si efectuarea tuturor reparatiilor urgente.\nReparatiile vor costa mai mult si vor necesita mai mult timp decat in service-ul propriu.";
        // %plate% stands in for the truck's plate in this alert.
        labels.expired_revision_multiple_alert = "Camionul %plate% are revizia expirata!";
        labels.males = "Barbati";
        labels.females = "Femei";
        labels.specials = "Speciale";
        labels.premium = "Premium";
        labels.no_special_avatars = "Nu aveti niciun avatar special";
        labels.avatars = "Avatare";
        labels.achievements = "Realizari";
        labels.total_spent = "Cheltuieli";
        labels.hire_using_vtp = "Angajeaza direct folosind VTP";
        labels.buy_using_vtp = "Cumpara direct folosind VTP";
        labels.ask_for_email = "Salveaza-ti emailul pentru a primi 10 VTP bonus!\nVa fi necesar in cazul in care ai nevoie de suport sau uiti parola de la cont!";
        labels.no_money_for_gas = "Camionul nu mai are motorina. Daca nu ai suficienti bani pentru alimentare, camionul nu va pleca!";
        labels.no_coffee_house = "Cafeneaua nu este construita!";
        labels.start_truck = "PORNESTE";
        // Driving-style hints exist only for styles 1, 3 and 4. They are separate fields, not
        // slots in driving_styles, so no other style has a hint here.
        labels.driving_style1_info = "Consum de carburant scazut";
        labels.driving_style3_info = "Risc de accidente ridicat";
        labels.driving_style4_info = "Risc de accidente si de amenda.\nNu se recomanda folosirea pe o perioada indelungata";
        labels.no_service_trucks = "Niciun camion nu are nevoie de service!";
        labels.last_revision_raport = "Raportul de la ultima revizie!";
        labels.unknown_error = "Va rugam, reincercati!";
        labels.spent_wages = "Salarii platite";
        labels.spent_vtp = "VTP-uri folosite";
        // Reuses the %time% token from ago_time.
        labels.seasson_end_in = "Sezonul se termina peste %time%";
        labels.cheaper_via_paypal = "VTP-uri mai ieftine prin PayPal";
        labels.exchange_money_text = "Poti face conversie din VTP in bani din joc!";
        labels.rate_game_text = "Ofera-ne un rating si primeste 25 VTP!";
        labels.rate_game_message = "Voteaza jocul";
        // Built by concatenation when this line runs, using currency as it was set earlier in this
        // method. With "EUR" the text reads "...maxim %MONEY% EUR pe o perioada de %DAYS% zile cu
        // o dobanda de %INTEREST%%". The uppercase tokens differ from the lowercase %money% used
        // elsewhere, and the final extra percent sign remains after %INTEREST% is replaced.
        labels.bank_info = "Luand in considerare nivelul companiei, banca va poate oferi maxim %MONEY% " + labels.currency + " pe o perioada de %DAYS% zile cu o dobanda de %INTEREST%%";
        // Uses the same concatenation as bank_info, so it reads "Rata: %MONEY% EUR/zi". A later
        // change to currency does not reach this text until applyLabels runs again.
        labels.bank_daily_rate = "Rata: %MONEY% " + labels.currency + "/zi";
        labels.tickets = "Amenzi";
        labels.finished_routes = "Rute terminate";
        labels.crashes = "Accidente";
        labels.enter_amount = "Introduce suma";
        labels.get_loan = "Solicita credit";
        labels.total_loan = "Imprumut";
        labels.daily_rate = "Rata zilnica";
        labels.pay_one_rate = "Plateste o rata";
        labels.pay_all_rates = "Plateste toate ratele";
        labels.we_start_in = "Incepem peste";
        labels.seconds = "Secunde";
        labels.back = "Inapoi";
        // This is the last write, so every field and slot in the table is set once the method
        // returns.
        labels.active_after_release = "Vei putea sa te conectezi si sa-ti creezi un cont doar dupa lansarea oficiala!";
    }
}
