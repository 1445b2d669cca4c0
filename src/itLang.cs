/*
 * Fills the shared `labels` text table with Italian interface strings and chooses metric or
 * imperial unit strings. `applyStartLang` writes the whole text table and then three button
 * captions on the `lb` instance. `applyGameLang` first sets the six unit strings from
 * `_ENV.metric` and then writes the same text table. Apart from those three captions, every value
 * goes to static members of `labels`, so any reader of `labels` sees this text until another
 * assignment replaces it. Both translation lists are cleared before they are filled, so running
 * either entry point again, or both in turn, leaves one copy of each pair.
 */
using UnityEngine;

/// <summary>
/// The only state it keeps is the `lb` reference. All text it produces is stored in `labels`, not
/// in this component, so disabling or destroying the component does not undo what it has written.
/// </summary>
public class itLang : MonoBehaviour {

    /// <summary>
    /// Only `applyStartLang` uses this reference. If it is not assigned, that method throws a
    /// `NullReferenceException` at the first caption, after `applyLabels` has already written the
    /// whole table. `applyGameLang` never reads it, so it works without `lb`.
    /// </summary>
    public labels lb;
	/// <summary>
	/// The constructor is empty, so creating the component sets no text at all. Nothing in `labels`
	/// changes until `applyStartLang` or `applyGameLang` is called.
	/// </summary>
	public itLang()
	{

	}
    /// <summary>
    /// Does not call `applyUnit`, so `dUnit`, `sUnit` and the other unit strings keep whatever they
    /// held before this call. If `applyGameLang` has never run, they are still unset by this code.
    /// </summary>
    public void applyStartLang()
    {
        applyLabels();
        // These three captions are literals rather than copies of `labels.login` and similar
        // fields. Changing `labels.login` in `applyLabels` leaves the login button text as it is,
        // and the other way round, so both must be edited to keep them matching.
        lb.LOGIN_BUTTON.text = "ENTRA";
        lb.JOIN_BUTTON.text = "REGISTRAZIONE";
        lb.ABOUT_BUTTON.text = "INFO";
 
    }
    /// <summary>
    /// Sets units first and then the text table. The two steps write separate fields, and neither
    /// reads a value the other writes, so each step's result does not depend on the other.
    /// </summary>
    public void applyGameLang()
    {
        applyUnit();
        applyLabels();      
    }
    /// <summary>
    /// Both branches assign the same six static fields, so a later call with the flag flipped
    /// replaces all six and leaves nothing from the previous system. For example, with `metric`
    /// true the distance and speed strings are "km" and "km/h"; with it false they are "mi" and
    /// "mph".
    /// </summary>
    void applyUnit()
    {
        // `_ENV.metric` is read only at the moment this runs. A later change to it does not touch
        // these strings until `applyUnit` runs again, which here happens only through
        // `applyGameLang`.
        if (_ENV.metric)
        {
           labels.dUnit = "km";
           labels.sUnit = "km/h";
           labels.lUnit = "L";
           labels.tUnit = "T";
           labels.vUnit = "m3";
           // "L/100KM" is volume per distance, while "MPG" in the other branch is distance per
           // volume. A higher number is worse in the first unit and better in the second, so a
           // value shown with one cannot simply be relabelled with the other.
           labels.consUnit =  "L/100KM";
        }
        else
        {
          labels.  dUnit ="mi";
          labels.  sUnit ="mph";
          labels.  lUnit ="GAL";
           labels. tUnit ="LBS";
           labels. vUnit ="ft3";
            labels.consUnit =  "MPG";
        }
    }
    /// <summary>
    /// Each line overwrites a static member, so running the method twice gives the same result as
    /// running it once. Array elements are written by fixed index, so every array must already
    /// exist with enough slots. Otherwise a `NullReferenceException` or `IndexOutOfRangeException`
    /// stops the method and the later assignments never happen.
    /// </summary>
    void applyLabels()
    {
        // Writes indices 0 to 5, so `driving_styles` needs at least six slots. Each text is bound
        // to its index, so moving a text to another index changes which style it labels.
        labels.	driving_styles[0] = "CONDUCENTE AL RIPOSO";
        labels.	driving_styles[1] = "FERMO";
        labels.	driving_styles[2] = "GUIDA ECONOMICA";
        labels.	driving_styles[3] = "GUIDA NORMALE";
        labels.	driving_styles[4] = "GUIDA AGGRESSIVA";
        labels.	driving_styles[5] = "GUIDA OLTRE IL LIMITE";

        // Texts for the login, registration and company-creation screens. `login` holds the same
        // word as the login button caption in `applyStartLang`, but the two are stored separately.
        labels.login = "ENTRA";
        labels.username = "Utente";
        labels.password = "Password";
        labels.password_confirm = "Conferma la password";
        labels.create_new = "CREA";
        labels.forgot_password = "Password dimenticata?";
        labels.new_account= "CREA!";
        labels.already_registered = "Già registrato?";
        labels.email = "E-Mail";
        labels.select = "Seleziona";
        labels.select_city_headqarter = "Scegli dove impostare il tuo quartier generale!";
        labels.name_your_company = "Come sarà chiamata la tua Azienda?";
        labels.company_name = "Nome Azienda";
        // `currency` is read again near the end of this method, when `bank_info` and
        // `bank_daily_rate` are built by concatenation. This assignment therefore has to stay
        // above those lines; moved below them, the bank strings would pick up whatever `currency`
        // held before.
        labels.currency = "EUR";
        // Singular and plural forms of each time unit are stored as separate fields (`day`/`days`,
        // `hour`/`hours`). Choosing between them by count is not done here.
        labels.day = "giorno";
        labels.days = "giorni";
        labels.months = "mesi";
        labels.hours = "ore";
        labels.hour = "ora";
        labels.minutes = "minuti";
        labels.min= "min";
        labels.now = "Adesso";

        // Names of the buildings as single fields. The same names are written again as separate
        // literals into `building_array` below, so renaming a building takes an edit in both
        // places to keep them matching.
        labels.ok = "OK";
	    labels.	gas_station = "Distributore";
	    labels.	accountancy = "Contabilità";
	    labels.	warehouse = "Deposito";
	    labels.	garage = "Garage";
	    labels.	partnership = "Partnership";
	    labels.	headquarter = "Sede Centrale";
	    labels.	dispatcher = "Dispatcher";
	    labels.	service = "Officina";
	    labels.	coffe_house = "Caffetteria";
	    labels.	training = "Aggiornamento";
	    // Only indices 1 to 10 are assigned, so `building_array` needs at least eleven slots.
	    // Index 0 keeps whatever it held before. The order follows the index, not the order of the
	    // single fields above; for instance, index 6 holds the same text as `gas_station`.
	    labels.	building_array[1] = "Sede Centrale";
	    labels.	building_array[2] = "Garage";
	    labels.	building_array[3] = "Dispatcher";
	    labels.	building_array[4] = "Aggiornamento";
	    labels.	building_array[5] = "Officina";
	    labels.	building_array[6] = "Distributore";
	    labels.	building_array[7] = "Partnership";
	    labels.	building_array[8] = "Deposito";
	    labels.	building_array[9] = "Contabilità";
	    labels.	building_array[10] = "Caffetteria";
	    labels.	level = "Livello";
        // General screen titles and before/after captions, used as plain words without
        // substitution tokens.
        labels.notifications = "Notifiche";
        labels.history_transactions = "Storico Transazioni";
	    labels.	before = "Prima";
	    labels.	after = "Dopo";


	    // Clock-point texts. `next_clock_point_afer` and `full_of_clock_points` are sentences,
	    // while `clock` and `clocks` are singular and plural forms kept apart like the time units
	    // above.
	    labels.	clock = "Clock";
	    labels.	clocks = "Clocks";
	    labels.	clock_points = "Clock points";
	    labels.	next_clock_point_afer = "Prossimo clock point tra";
	    labels.	full_of_clock_points = "Riserva clock points piena";
        labels.hp = "CP";
	    // Truck shop and truck detail captions. `used_truck` and `used_trucks`, and `new_truck`
	    // and `new_trucks`, currently hold identical texts but are separate fields, so changing
	    // one does not change the other.
	    labels.	used_truck = "Camion usati";
	    labels.	new_truck = "Camion nuovi";
	    labels.	buy_used_truck = "Compra camion usati";
	    labels.	buy_new_truck = "Compra camion nuovi";
	    // `odometer` is a fixed "KM" literal and is not taken from `dUnit`, so switching
	    // `_ENV.metric` and calling `applyUnit` does not change it.
	    labels.	odometer = "KM";
	    labels.	consumption = "Consumo";
	    labels.	engine = "Motore";
	    labels.	pollution = "Emissioni";
	    labels.	capacity = "Capacità";
	    labels.	tank = "Serbatoio";
	    labels.	confort = "Comfort";
	    labels.	mechanical = "Meccanica";
	    labels.	mechanics = "Meccanici";
	    labels.	year_prod = "Anno";
	    labels.	buy = "Compra";
	    labels.	location = "Posizione";
        labels.next_control = "Revisione";
	    labels.	eta = "ETA";
	    labels.	upgrade = "UPGRADE";
	    labels.	upgrade_cost = "Costo upgrade";
	    labels.	details = "Dettagli";
	    labels.	drivers = "Autisti";
	    labels.	drivers_on_duty = "Autisti in servizio";
	    labels.	free_drivers = "Autisti fermi";
	    labels.	contracts = "Contratti";
	    labels.	free_trucks = "Camion fermi";
        // The `%building%` and `%level%` tokens are stored literally in the text. Changing their
        // spelling changes what any substitution has to look for, so translations must keep each
        // token exactly as written.
        labels.upgrade_building_mandatory = "Migliora %building% al livello %level%.";
	    labels.	working_time = "Tempo di lavoro";
	    labels.	finish_now = "FINISCI ORA";
        labels.finished = "FINISCI";
	    labels.	are_you_hurry = "Hai fretta?";
	    // Contains a `\n` line break and the `%vtp%` token. The spaces on both sides of the break
	    // stay part of the text, so the second line begins with a space.
	    labels.	pay_diamonds_speed_up_ask = "È possibile annullare il tempo di attesa richiesto. \n Costo necessario: %vtp% VTP";
        // The three blocked-for texts end with a colon and no reason; the reason itself is not
        // part of these strings.
        labels.driver_blocked_for = "L'autista è bloccato per il seguente motivo:";
	    labels.	mechanic_blocked_for = "Il meccanico è bloccato per il seguente motivo:";
	    labels.	truck_blocked_for = "Il camion è bloccato per il seguente motivo:";
	    labels.	name = "Nome";
	    labels.	total_distance = "Distanza totale";
	    labels.	wage = "Stipendio";
	    labels.	licenses = "Licenze";
	    // `fire_driver` is the button word, while the `_title` and `_ask` fields below are the
	    // heading and question of the confirmation dialogs. Each dialog uses its own pair.
	    labels.	fire_driver = "Congeda";
	    labels.	fire_driver_title = "Licenziare autista";
	    labels.	fire_mechanic_title = "Licenziare meccanico";
        labels.sell_truck_title = "Vendi camion";
        labels.sell_trailer_title = "Vendi trailer";
	    labels.	unregister_truck_title = "Radiazione camion";
	    labels.	fire_driver_ask = "Sei sicuro di voler licenziare questo autista?";
	    labels.	fire_mechanic_ask = "Sei sicuro di voler licenziare questo meccanico?";
	    // The sale dialogs carry a `%money%` token after a `\n` break, so the amount appears on
	    // its own line once the token is replaced.
	    labels.	sell_truck_ask = "Sei sicuro di voler vendere questo camion?\nRiceverai l'importo di %money%";
	    labels.	sell_trailer_ask = "Sei sicuro di voler vendere questo trailer?\nRiceverai l'importo di %money%";
	    // Has a `\n` but no token, so it can be shown as it is.
	    labels.	unregister_truck_ask="La targa sara annullata e sara necessario immatricolare nuovamente il camion.\nVuoi continuare?";
	    labels.	jobs = "Assunzioni";
	    labels.	hire = "Assumi";
	    labels.	trucks = "I camion";
	    labels.	truck = "Camion";
	    labels.	trailers = "I trailer";
	    // Maintenance and registration captions. `register_plate_title` is the dialog heading, and
	    // `register_plate` and `unregister_plate` are the short button words.
	    labels.	care = "Manutenzione";
        labels.	waiting_time = "Tempo d'attesa";
	    labels.	remove_waiting_time = "Elimina i tempi d'attesa";
	    labels.	trucks_list = "Elenco camion";
	    labels.	active_trucks = "Camion attivi";
	    labels.	register_plate_title = "Immatricolazione camion";
	    labels.	register_plate = "Immatricolazione";
	    labels.	unregister_plate = "Radiazione";
	    labels.	used_trucks = "Camion usati";
	    labels.	new_trucks = "Camion nuovi";
	    labels.	custom_plate = "PREFERENZIALE";
        labels.random_plate = "CASUALE";
	    // `%vtp%` stands for the preferential plate price. The sentence also states as plain text
	    // that no waiting time is needed; nothing here enforces that.
	    labels.	ask_for_random_plate ="Vuoi immatricolare con un numero preferenziale o casuale?\nIl numero preferenziale costa %vtp% VTP e non richiede tempo di attesa!";
	    labels.	get_random_plate = "Inserisci il numero di immatricolazione:";
	    // Truck crew and trailer captions. `attached` ends with an exclamation mark because it is
	    // shown as a status.
	    labels.	select_driver = "Seleziona l'autista:";
	    labels.	get_off_driver_title = "Togli l'autista";
	    labels.	get_off_driver_ask = "Vuoi che l'autista lasci questo camion?";
	    labels.	hurry_up = "Velocizzare";
	    labels.	sell = "Vendi";
	    labels.	buy_new_trailer = "Compra trailer";
	    labels.	available_trailers = "Trailer disponibili";
	    labels.	attached = "Attaccato!";
	    labels.	detach_trailer = "Stacca il trailer";
	    labels.	detach_trailer_ask = "Vuoi staccare questo trailer?";
	    labels.	premium_table = "Tabella Premium";
	    labels.	map = "Mappa";
	    labels.	load = "Carica";
	    labels.	unload = "Scarica";
	    // Dispatcher and routing captions. `routing`, `switch_drivers` and `route` are in
	    // capitals, while the surrounding entries are not.
	    labels.	routing = "PERCORSI";
	    labels.	switch_drivers = "CAMBIA AUTISTI";
	    labels.	route = "ROTTA";
	    labels.	energy = "Energia";
	    labels.	time = "Tempo";
	    labels.	send = "Invia";
	    labels.	no_transports_here = "NESSUN TRASPORTO DISPONIBILE IN QUESTA CITTA";
	    // Asks to load the truck and send it on to unload; the answer is handled elsewhere.
	    labels.	ask_for_loading = "Vuoi caricare il camion e inviarlo in città per scaricare?";
	    labels.	driving_time = "Tempo di guida";
	    labels.	total_time = "Tempo totale";
	    labels.	worked_hours = "Ore lavorate";
	    labels.	average_speed = "Velocità media";
	    labels.	money_received = "Denaro ricevuto";
	    labels.	experience_share = "Evoluzione esperienza";
	    labels.	damage_cargo = "Danneggiamento della merce";
	    labels.	service_needed = "Richiesta manutenzione";
	    // `revision_after_days` and `revision_after_hours` carry different tokens (`%days%` and
	    // `%hours%`). Whichever one is picked, only its own token is present to replace.
	    labels.	revision_after_days = "Revisione tra %days% giorni";
	    labels.	revision_after_hours = "Revisione tra %hours% ore";
	    labels.	revision_expired = "Revisione scaduta!";
	    labels.	start_revision = "Inizio revisione";
	    // Writes indices 0 to 5, so `mechanic_condition` needs at least six slots. Index 0 is the
	    // unknown state, and the next indices run from not working to excellent, so a condition
	    // value is used directly as the index.
	    labels.	mechanic_condition[0] = "Sconosciuto";
	    labels.	mechanic_condition[1] = "Non funzionante";
	    labels.	mechanic_condition[2] = "Manutenzione urgente";
	    labels.	mechanic_condition[3] = "Manutenzione consigliata";
	    labels.	mechanic_condition[4] = "Buone condizioni ";
	    labels.	mechanic_condition[5] = "Ottime condizioni";
	    // Repair dialog captions. `repairs` and `repair` are the noun and the verb, stored
	    // separately.
	    labels.	repairs = "Riparazione";
        labels.repair = "Ripara";
	    labels.	price = "Prezzo";
	    labels.	mechanics_needed = "Mecanici richiesti";
	    labels.	replace = "Sostituisci";
	    labels.	replace_part = "Sostituisci il pezzo";
	    labels.	not_reparable = "Questo pezzo non puo essere riparato.";
	    labels.	assign = "Seleziona";
	    labels.	unassign = "Deselezionare";
	    labels.	diamonds = "VTP";
	    // Warning shown when the selected mechanic count is not accepted. The accepted count
	    // itself is not defined here.
	    labels.	incorect_mechanics_number = "Il numero dei meccanici selezionati non è appropriato.";
	    // Fuel captions. `fuel_tanks` and `fuel_tank` are the plural and singular forms.
	    labels.	fuel_tanks = "Serbatoi";
	    labels.	fuel_tank = "Serbatoio";
	    labels.	fuel_left = "Rimasto";
	    labels.	refill = "Rifornisci";
	    labels.	available_trucks = "Camion disponibili";
	    labels.	fuel = "Carburante";

     

        labels.infos = "INFORMAZONI";


        // `lvl0_warning` is a general notice, and each `lvl0_` text after it describes one
        // building. There is no text here for the headquarter, garage, dispatcher, training or
        // accountancy buildings.
        labels.lvl0_warning = "Questo edificio sarà funzionale dopo averlo innalzato almeno al livello 1.";
        labels.lvl0_gas_station = " Il distributore può essere utilizzato per acquistare gasolio industriale a un prezzo basso in modo da poter rifornire di carburante i camion.";
        labels.lvl0_service = "Una volta che l'ofiicina è aperta, sarete in grado di assumere meccanici per riparare o sostituire parti di camion danneggiate.";
        labels.lvl0_warehouse = "Una volta costruito il magazzino, potrai acquistare camioncini, portare la merce nel magazzino che sarà ulteriormente distribuita nelle città.";
        // The season length of 20 days is only part of the sentence; nothing here reads it from a
        // setting, so a change in season length must also be made in this text by hand.
        labels.lvl0_partnership = "La partnership  permette di sviluppare alleanze con più giocatori per sbloccare insieme missioni. Le missioni fanno parte di diverse stagioni, che durano 20 giorni ognuna.";
        labels.lvl0_coffeehouse = "Nella caffetteria ti visiteranno i tuoi amici. Questi compreranno caffè,  e con i soldi guadagnati potrai sbloccare diversi benefici.";
        // Empty-state messages, one per list that can be empty. Each one is a whole sentence with
        // no token.
        labels.no_registered_trucks_with_driver  ="Non ci sono camion immatricolati con autisti a bordo!";
	    labels.	no_trucks_in_headquarter = "Non ci sono camion in sede.";
	    labels.	no_trucks_in_gas_station = "Nella sede non ci sono camion che hanno bisogno di gasolio";
	    labels.	no_trucks = "Non ci sono camion!";
	    labels.	no_trucks_available = "NON HAI UN CAMION DISPONIBILE";
	    // Lists, as plain text, the conditions a truck has to meet to be available for a supplier
	    // transport.
	    labels.	no_trucks_available_supplier_info = "I camion non devono essere in giro o caricati e devono avere un autista e un rimorchio compatibile";
	    labels.	no_drivers = "Non ci sono autisti!";
	    labels.	no_drivers_same_rating = "Non ci sono autisti liberi con rating al meno uguale!";
	    labels.	no_mechanics = "Non ci sono meccanici!";
	    labels.	no_free_mechanics = "Non ci sono meccanici disponibeli!";
	    labels.	no_trailers = "Non ci sono trailer!";
	    // The `\n` in these short captions splits them over two lines. Removing it puts them on
	    // one line, which may not fit where they are displayed.
	    labels.	wrong_trailer = "TRAILER\nINCOMPATIBILE";
	    labels.	trailer_needed = "TRAILER\nNECESSARIO";
	    // Uses the `%h%` token, not `%hours%` as in `revision_after_hours`. Each string has its
	    // own token spelling, and the two are not interchangeable.
	    labels.	expire_in_hours = "Scade in %h% ore";
	    labels.	expired = "Scaduto";
	    labels.	cargos = "Merci";
	    labels.	transports = "Trasporti";
	    labels.	suppliers = "Fornitori";
	    // Supplier captions, mostly in capitals with `\n` splits, like the trailer captions above.
	    labels.	close_supplier = "FORNITORE VICINO";
	    labels.	transport_to_city = "TRASPORTA\nIN CITTA";
	    labels.	find_supplier = "CERCA \n FORNITORE";
	    labels.	not_needed = "NON ESISTE \n NECESSARIO";
	    // A multi-paragraph text: each `\n\n` leaves an empty line between paragraphs. It
	    // describes the supplier-to-warehouse-to-city flow as information only.
	    labels.	supplier_info = "Il camion verrà spedito al fornitore più vicino alla tua sede per il trasporto scelto .\n\nAutomaticamente verrà caricato e verrà inviato per scaricare la merce nel tuo magazzino.\n\nQuando hai scaricato, dovrai utilizzare un camioncino per trasportare le merci dal tuo magazzino all'azienda locale all'interno della città.\n\nIl pagamento della spedizione avverrà al completamento del trasporto alle aziende locali.";
	    labels.	incompatible_distribution = "* La distribuzione in questo trailer non consente una stima";
	    labels.	no_long_trucks_with_driver_in_route = "Non hai alcun camion sul percorso";
	    labels.	beneficiary = "BENEFICIARIO";
	    labels.	no_city_trucks_available = "NON HAI ALCUN camioncino DISPONIBILE";
	    labels.	no_city_drivers_available = "NON HAI ALCUN AUTISTA DISPONIBILE";
	    // Explains, with a `\n` break, the city distribution step that follows the supplier flow
	    // described in `supplier_info`.
	    labels.	demand_info = "Hai bisogno di un camioncino e di un autista disponibile per trasportare la merce dal magazzino ai beneficiari.\nAl termine, l'autista restituisce il camion in sede e diventerà automaticamente disponibile.";
	    labels.	no_warehouse_storage_title = "IL MAGAZZINO E COMPLETAMENTE VUOTO!";
	    labels.	no_warehouse_storage_info = "Le merci devono essere portate con un camion a lugo raggio in magazzino da un venditore.\nQuindi deve essere trasportato dal magazzino con un camioncino alle aziende locali.";
	    // `emergency_service` has a `\n` split for a short caption, while `_title` and `_info`
	    // below form the dialog heading and body.
	    labels.	emergency_service = "MANUTENZIONE\nURGENTE";
	    labels.	emergency_service_title = "MANUTENZIONE D'URGENZA";
	    labels.	emergency_service_info = "Il camion è difettoso sulla rotta e non può più continuare, è obbligatorio chiamare il soccorso stradale.\nLe riparazioni costeranno di più e impiegheranno più tempo rispetto al'ufficina in sede.";
	    labels.	drivers_no_upgrades = "L'AUTISTA E MIGLIORATO AL MASSIMO!";
	    labels.	mechanics_no_upgrades = "IL MECCANICO E MIGLIORATO AL MASSIMO";
	    // Cargo class names. Their matching missing-license messages come later as
	    // `no_fragile_license`, `no_danger_license` and `no_oversized_license`.
	    labels.	fragile = "Fragile";
	    labels.	danger = "Infaiammabile";
	    labels.	oversized = "Trasporto eccezionale";
	    // `%time%` is the only token. `one_minute`, `one_hour` and `one_day` below are whole
	    // phrases with no number to substitute.
	    labels.	ago_time = "Adesso: %time%";
	    labels.	one_minute = "Un minuto";
	    labels.	one_hour = "un ora";
	    labels.	one_day = "un giorno";
	    // Private message screen texts.
	    labels.	private_messages = "Messaggi privati";
	    labels.	send_message = "Invia messaggio";
	    labels.	write_message = "Scrivi messaggio ...";
        labels.	no_messages = "NESSUN MESSAGGIO!";
        // Profile and leaderboard column captions. `backward` and `back`, at the end of this
        // method, hold the same word but are separate fields.
        labels.old = "Anzianità";
        labels.city = "Città";
        labels.country = "Paese";
        labels.money = "Soldi";
        labels.levels = "Livelli";
        labels.reputation = "Reputazione";
        labels.page = "Pagina";
        labels.forward = "Avanti";
        labels.backward = "Indietro";
        labels.partnerships = "Partnership";
	    // Partnership screen texts.
	    labels.	current_season = "Stagione attuale";
	    labels.	seasons = "Stagioni";
	    labels.	you = "Tu";
	    labels.	ask_return_route_title = "INVERSIONE DI MARCIA";
	    labels.	ask_return_route_info = "Il camion tornerà nella città in cui è ripartito.";
	    labels.	closest_supplier = "Fornitore più vicino:";
	    labels.	truck_location = "Posizione del camion:";
	    labels.	claim = "OTTIENI";
	    labels.	claimed = "OTTENUTO";
	    // Starts with a space and has a `\n` split, so the caption is two lines with a leading
	    // space on the first.
	    labels.	too_early_member = " MEMBRO\nTROPPO NUOVO";
	    labels.	invitations = "Inviti";
	    labels.	requests = "Richieste";
	    labels.	part_name = "Nome partnerships";
	    labels.	receive_requests = "Ricevi richieste";
	    labels.	profile_message = "Messaggio del profilo";
	    labels.	save_settings = "Salva le impostazioni";
	    labels.	open_new_part = "APRIRE NUOVA PARTNERSHIP";
	    // One empty-state message for each of the four invitation and request lists, in the order
	    // received invitations, sent requests, sent invitations, received requests.
	    labels.	no_invitations_received = "Non sei stato invitato in alcuna partnership!";
	    labels.	no_requests_sent = "Non hai presentato alcuna domanda per la registrazione nella partnership!";
	    labels.	no_invitations_sent = "Nessun invito è stato inviato!";
	    labels.	no_requests_received = "Nessuna richiesta ricevuta!";
	    labels.	administrator = "Amministratore";
	    labels.	wildcards = "Wildcard";
        labels.	members = "Membrii";
        labels.	members_list = "Elenco Membrii";
        labels.	invitations_sent = "Inviti inviati";
	    labels.	requests_received = "Rihieste ricevute";
	    labels.	invite_member = "Invita un giocatore";
        labels.season = "Stagione";
        labels.settings = "Impostazioni";
	    labels.	leave_partnership = "Lascia la partnership";
	    labels.	leave_partnership_info = "Sei sicuro di voler lasciare la partnership?";
	    // Its last line ends with a colon, where the password prompt follows; `reset_account_info`
	    // below is built the same way.
	    labels.	delete_part_warning = "Sei sicuro di voler eliminare la partnership?\nQuesta azione è irreversibile!\nPer confermare, digitare la password:";
	    labels.	delete_part_button = "ELIMINA PARTNERSHIP";
	    labels.	i_want_to_delete_part = "VOGLIO ELIMINARE LA PARTNERSHIP";
	    labels.	nickname = "Nickname";
	    labels.	manage_members = "Modifica membri";
	    labels.	activate_wildcards = "Attivazione Wildcard";
	    labels.	edit_settings = "Modifica impostazioni";
	    labels.	fire_member = "ELIMINA";
	    labels.	fire_member_warning = "Sei sicuro di voler eliminare questo giocatore dalla partnership?";
        // Tax screen texts.
        labels.	tax_duty = "Imposte aziendali";
	    labels.	next_tax = "Le prossime imposte aziendali";
	    labels.	pay = "Paga";
	    labels.	postpone = "Postecipa";
	    labels.	postpone_tax = "Postecipa le imposte aziendali";
	    // The one-week delay and the 5% penalty are stated only as text; nothing here reads them
	    // from the game's values.
	    labels.	postpone_warning = "Hai la possibilità di posticipare il pagamento delle imposte per una settimana.\nLa prossima settimana pagherai le imposte attuali con una penalizzazione del 5%, in più le imposte correnti.";
        labels.	statistics = "Statistiche";
        labels.	bank = "Banca";
	    // Friend and coffee-house captions, all in capitals apart from none.
	    labels.	add_friend = "AGGIUNGI AMICO";
	    labels.	reject_friend = "ANNULLA RICHIESTA";
	    labels.	accept_friend = "ACCETTA AMICO";
	    labels.	delete_friend = "ELIMINA AMICO";
	    labels.	table = "TAVOLO";
	    labels.	friends = "AMICI";
        labels.collect = "RACOGLI";
        labels.benefits = "VANTAGGI";

        // Each `selected_trucks_` message names one reason a group action on several trucks is
        // refused. One message is chosen per rejected condition.
        labels.selected_trucks_different_cities = "I camion selezionati devono essere nella stessa città!";
	    labels.	selected_trucks_has_cargo = "Almeno uno dei camion selezionati è già carico.";
	    labels.	selected_trucks_city_trucks = "Almeno uno dei camion selezionati è un camioncino.";
	    labels.	selected_trucks_in_route = "Almeno uno dei camion selezionati è sulla rotta!";
	    labels.	selected_trucks_needs_unload = "Almeno uno dei camion deve scaricare la merce!";
	    labels.	selected_trucks_blocked = "Almeno uno dei camion selezionati è bloccato!";
	    labels.	selected_trucks_no_trailer = "Almeno uno dei camion selezionati non ha un rimorchio attaccato.";
	    labels.	selected_trucks_no_loaded = "Almeno uno dei camion selezionati non è carico!";
	    labels.	selected_trucks_to_demand_city = "Almeno uno dei camion selezionati sta andando a scaricare!";
	    labels.	selected_trucks_no_demand_city = "Almeno uno dei camion selezionati non si trova nella città giusta per scaricare!";
	    labels.	selected_trucks_no_route = "Almeno uno dei camion selezionati non si trova sulla rotta!";
	    labels.	selected_trucks_no_second_driver = "Almeno uno dei camion selezionati non ha due autisti a bordo!";
	    labels.	selected_trucks_blocked_driver = "Almeno uno degli autisti che bisogna cambiare è bloccato!";
	    // The one success message in this group. It carries `%money%` and `%exp%`, which both need
	    // replacing before display.
	    labels.	selected_trucks_unloaded = "Hai scaricato i camion. Guadagni: %money% Esperienza: %exp%";
	    labels.	change_headquarter = "CAMBIA SEDE";
	    labels.	exchange_money = "CAMBIA DENARO";
	    labels.	increase_legal_speed = "AUMENTA IL LIMITE DI VELOCITÀ";
	    labels.	auto_switch_drivers = "SOSTITUZIONE AUTOMATICA";
	    labels.	fast_sleep_driver = "FAI RIPOSARE GLI AUTISTI";
	    labels.	direct_hire = "ASSUMI SUBITO";
	    labels.	buy_trucks = "COMPRA CAMION";
	    labels.	exchange = "Cambia";
	    // The 250 VTP price is fixed text and is not read from a setting, so a price change must
	    // be made in this sentence by hand.
	    labels.	change_headquarter_info = "Hai la possibilità di cambiare sede ed il nome dell'azienda per 250 VTP. La merce che hai nel deposito sarà eliminata!";
	    labels.	sounds = "Suoni";
	    labels.	music = "Musica";
	    // Account settings texts: password change, reset and exit. `new_passwords_too_short` does
	    // not state a minimum length.
	    labels.	current_password = "Password corrente";
	    labels.	new_password = "Nuova password";
	    labels.	confirm_password = "Conferma la nuova password";
	    labels.	save = "SALVA";
	    labels.	reset_account = "RIPRISTINA L'ACCOUNT";
	    labels.	new_passwords_are_different = "Le due password non coincidono!";
	    labels.	new_passwords_too_short = "La nuova password è troppo corta";
	    labels.	keep_account = "MANTIENI L'ACCOUNT";
	    labels.	reset_account_title = "VUOI RESETTARE L'ACCOUNT?";
	    // Ends with a colon and a trailing space, ready for the password entry that follows.
	    labels.	reset_account_info = "Questa azione è irreversibile.\nResettare il tuo account, perderai tutti i camion, gli edifici e tutti i dipendenti.\nInizierai il gioco dall'inizio. VTP e opzioni premium verranno mantenute.\nPer confermare, digitare la password: ";
	    labels.	wrong_password = "La password corrente è sbagliata!";
	    labels.	reseted_account = "L'ACCOUNT È RIPRISTINATO!\nDevi eseguire il login";
	    labels.	exit_game = "CHIUDI";
	    // The premium offers come in buy and extend pairs. The buy text carries only `%price%`;
	    // the extend text adds `%days%` for the time still left, so both tokens must be replaced
	    // when that text is shown.
	    labels.	buy_premium_table = "La tabella premium faciliterà la visualizzazione dei camion, ti consente di gestire più camion contemporaneamente e ti offre più stili di guida.\nPrezzo: %price% VTP/30 giorni";
	    labels.	extend_premium_table = "La tabella premium faciliterà la visualizzazione dei camion e ti consentirà di gestire più camion contemporaneamente e ti offre più stili di guida.\nHai già attivo questo servizio per %days% giorni. Vuoi prolungare?\nPrezzo: %price% VTP/30 giorni";
	    // The 10% reduction in driver fatigue is stated only as text.
	    labels.	buy_premium_drivers = "Questo servizio consentirà la sostituzione automatica degli autisti in equipaggio quando uno di loro è troppo stanco. Allo stesso modo, gli autisti si stancheranno del 10% in meno\nPrezzo: %price% VTP/30 giorni";
	    labels.	extend_premium_drivers = "Questo servizio consentirà la sostituzione automatica degli autisti in equipaggio quando uno di loro è troppo stanco. Allo stesso modo, gli autisti si stancheranno del 10% in meno\nHai già attivo questo servizio per %days% giorni. Vuoi prolungare?\nPrezzo: %price% VTP/30 giorni";
	    // The 10% speed increase and the first-three-styles rule are plain text. They sit next to
	    // the `driving_styles` array written at the top of this method.
	    labels.	buy_premium_speed = "Questo servizio consente ai camion di andare ad una velocità maggiore del 10%. (Per i primi tre stili di guida, non viene ricevuta nessuna multa)\nPrezzo: %price% VTP/30 giorni";
	    labels.	extend_premium_speed = "Questo servizio consente ai camion di andre ad una velocità maggiore del 10%. (Per i primi tre stili di guida, non viene ricevuta nessuna multa)\nHai già attivo questo servizio per %days% giorni. Vuoi prolungare?\nPrezzo: %price% VTP/30 giorni";
	    labels.	no_table_actived = "LA TABELLA PREMIUM NON E ATTIVA";
	    labels.	activate = "ATTIVARE ORA";
	    // The 75% energy threshold is fixed text only.
	    labels.	fast_sleep_info = "Puoi riposare istantaneamente i tuoi autisti con meno del 75% di energia dall'elenco dei camion attivi.";
	    labels.	hire_directly = "ASSUMI SUBITO";
        // Placeholder captions for the three selectors in the direct-hire form. The
        // `male`/`female` and `driver`/`mechanic` entries after them are the options.
        labels.gender_neselected = "SELEZIONA SESSO";
	    labels.	job_type_neselected = "SELEZIONA MANSIONE";
	    labels.	rating_neselected = "SELEZIONA RATING";
	    labels.	male = "Uomo";
	    labels.	female = "Femmina";
        labels.	driver = "Autista";
        labels.	mechanic = "Meccanico";
	    labels.	job_surname = "Cognome";
	    labels.	job_name = "Nome";
	    labels.	random_name_info = "Non compilare per ottenere nomi casuali.";
	    // Building statistics captions. They are grouped by building: headquarter, garage,
	    // service, gas station, partnership, warehouse, accountancy and coffee house, in that
	    // order.
	    labels.	long_haul = "Percorsi lunghi";
	    labels.	level_limit = "Limite livello";
	    labels.	drivers_on_trucks = "Autista del camion";
	    labels.	next_level = "Prossimo livello";
	    labels.	last_advenced_hired_driver = "L'ultimo autista promosso";
	    labels.	last_advenced_truck_bought = "Lultimo camion avanzato";
	    labels.	long_haul_trucks = "Camion";
	    labels.	city_trucks = "Camioncino";
	    labels.	in_route = "In rotta";
	    labels.	stopped_trucks = "Fermi sul percorso";
	    labels.	in_city = "In città";
	    labels.	loaded_trucks = "Carichi";
	    labels.	actual_level_execution_time = "Tempo di esecuzione corrente";
	    labels.	next_level_execution_time = "Tempo di esecuzione prossimo livello";
	    labels.	hired_mechanics = "Meccanici assunti";
	    labels.	busy_mechanics = "Meccanici ocupati";
	    labels.	trucks_in_garage = "Camion in garage";
	    labels.	last_advenced_mechanic_bought = "L'ultimo meccanico promosso";
	    labels.	current_level_fuel = "Livello del carburantel";
	    labels.	next_level_fuel = "Livello di carburante successivo";
	    labels.	needed_fuel = "Carburante necessario";
	    labels.	members_limit = "Limite membri";
	    labels.	members_joined = "Membri iscritti";
	    labels.	next_level_members = "Membri livello successivo";
        labels.	position = "Posizione";
        labels.	experience = "Esperienza";
	    labels.	activated_wildcards = "Wildcard attivi";
	    // The `(+/-)` in the caption marks the limit as approximate in the text itself.
	    labels.	deposit_aprox_limit = "Limite magazzino (+/-)";
	    labels.	deposited = "Immaganizzato";
	    labels.	next_level_limit = "Limite livello successivo";
	    labels.	to_supplier = "Verso il fornitore";
	    labels.	to_deposit = "Verso il magazzino";
	    labels.	tax_current_level = "Imposte livello attuale";
	    labels.	tax_next_level = "Imposte livello successivo";
	    labels.	all_paid_taxes = "Imposte pagate";
	    labels.	current_level_seats = "Sedie livello attuale";
	    labels.	current_level_friends = "Amici livello attuale";
	    labels.	next_level_seats = "Sedie livello successivo";
	    labels.	next_level_friends = "Amici livello successivo";
	    labels.	sold_coffees = "Caffè venduti";
	    // Time-window captions for coffee sales. Only the words are here; the windows are computed
	    // elsewhere.
	    labels.	last_15_mins = "Ultimi 15 minuti";
	    labels.	last_24_hours = "Ultime 24 ore";


	    // Writes indices 0 to 25, so `tutorial` needs at least twenty-six slots. Index 1 carries
	    // `%company%`, the only token in the tutorial texts. Reordering the entries changes which
	    // step shows which text.
	    labels.	tutorial[0] = "Ciao!\nSarò il tuo istruttore Virtual Truck Manager.\nDiamo l'inizio!";
	    labels.	tutorial[1] = "Hai appena creato la tua compagnia\n%company%";
	    labels.	tutorial[2] = "Sei responsabile della gestione dell'azienda e del trasporto di merci utilizzando i tuoi autisti e camion!";
	    labels.	tutorial[3] = "Ora compriamo il primo camion e assumiamo gli autisti che guideranno il tuo camion!";
	    labels.	tutorial[4] = "Andiamo nella sede centrale per assumere due autisti!";
	    labels.	tutorial[5] = "Assumi 2 autisti!\nLavoreranno entrambi nell'equipaggio sul camion che stiamo per acquistare!";
	    labels.	tutorial[6] = "Andiamo ad acquistare un camion!";
	    labels.	tutorial[7] = "Entriamo nel garage per comprare un camion ed un rimorchio!";
	    labels.	tutorial[8] = "Quattro volte al giorno, camion migliori appaiono in vendita, ma il primo camion è sempre disponibile.";
	    labels.	tutorial[9] = "Ora è il momento di comprare un trailer che useremo per caricare la merce";
	    labels.	tutorial[10] = "Per i principianti, si consiglia il frigorifero!\nTroverai più facile le spedizioni per questo trailer!";
	    labels.	tutorial[11] = "Qui e il tuo elenco dei camion. Alleghiamo il rimorchio appena comprato al camion!";
	    labels.	tutorial[12] = "Qui gestisci il camion che hai selezionato. \nInnanzitutto, collega il trailer!";
	    labels.	tutorial[13] = "Ora dobbiamo mettere sul camion gli autisti che abbiamo assunto in precedenza.";
	    labels.	tutorial[14] = "Su un camion a lungo raggio, hai l'opportunità di mettere insieme due autisti per lavorare in equipaggio!";
	    labels.	tutorial[15] = "Il camion non può viaggiare legalmente se non è immatricolato!";
	    // The 25 VTP plate price and the free first registration are stated only as text. The
	    // `%vtp%` token in `ask_for_random_plate` is not used here, so this figure does not follow
	    // changes to the real price.
	    labels.	tutorial[16] = "La targa preferenziale costa 25 VTP  la prima immatricolazione e gratuita";
	    labels.	tutorial[17] = "Il camion e gli autisti sono pronti!\nPartiremo subito!";
	    labels.	tutorial[18] = "In Dispatcher amministreremo i percorsi e i trasporti di camion a lungo raggio.";
	    labels.	tutorial[19] = "Hai la possibilità di partire vuoto, o caricare la merce per trasportare!";
        labels.	tutorial[20] = "Quando un autista e stanco, facendo click su di esso, puoi cambiarli tra di loro per far guidare quello riposato!";
	    labels.	tutorial[21] = "Ora fai partire il camion.\nSuccessivamente, avrai l'opportunità di utilizzare più stili di guida dalla tabella premium!";
	    labels.	tutorial[22] = "CONGRATULAZIONI!\nHai completato il tutorial! Ora scoprirai tu stesso il resto del gioco!";
	    labels.	tutorial[23] = "L'autista partirà tra due minuti e sarai in grado di tracciare la sua attività!";
	    labels.	tutorial[24] = "Ci sono molte sorprese che ti aspettano e molte ancora si stanno sbloccando strada facendo!";
	    // The rating-1 revision interval of 15 days is fixed text.
	    labels.	tutorial[25] = "Devi ricordare... I camion di rating 1 hanno bisogno di una revisione ogni 15 giorni. E raccomandata la costruzione dell'Officina!";
           
	    // One message for each of the three cargo classes. Each says the check also covers the
	    // resting driver.
	    labels.	no_fragile_license = "Almeno un autista non ha licenza per trasporto fragile. (Compreso gli autisti al riposo)";
	    labels.	no_danger_license = "Almeno un autista non ha licenza per trasporto infiamabile. (Compreso i conducenti di riposo)";
	    labels.	no_oversized_license = "Almeno un autista non ha licenza per trasporto eccezionale. (Compreso i conducenti di riposo)";
	    // Plain word with no plural form stored.
	    labels.	unit = "unità";

        // Contact texts. `contact_us_text` is two sentences split by `\n`.
        labels.contact_us  ="Contattaci";
        labels.contact_us_text = "Se vuoi trasmetterci qualcosa, puoi aprire un ticket.\nUtilizza l'e-mail che hai associato al tuo account e includi il nome utente nel tuo messaggio!";
    
        labels.leaderboard = "CLASSIFICA";


        // Three version notices, one heading and two levels of urgency.
        labels.too_old_version = "Abbiamo una nuova versione";
        labels.you_must_upgrade = "La versione attuale è scaduta è  devi fare l'aggiornamento !";
        labels.you_should_upgrade = "E raccomandato di aggiornare il gioco all'ultima versione !";

        labels.more_available_after = "Altro a disposizione tra: ";

        // The three steps of the short sign-up flow, followed by its button captions.
        labels.easyStep1 = "Ciao! Sembra che sei per la prima volta in questo gioco!\nHai già un account?";
        labels.easyStep2 = "Nessun problema!\nAllora scegli un nome.\nStai attento perché non potrai più cambiarlo!";
        labels.easyStep3 = "L'ultimo passo!\nImposta una password per proteggere il tuo account!";
        labels.yes_i_have_acc = "SI, ho un account!";
        labels.no_i_dont_have = "NO, però lo desidero!";
        labels.next = "Continua";
        labels.cancel = "Annulla";
        labels.remind_me = "Ricordati";

        // `expired_revision_info` is the dialog body. `expired_revision_multiple_alert` carries
        // `%plate%` so it can be repeated once per truck.
        labels.expired_revision_title ="Revisione scaduta";
        labels.expired_revision_info = "Il camion ha la revisione scaduta e non può più continuare, è necessario chiamare il soccorso stradale per effettuare l'intervento urgente.\nRiparare costerà di più e ci vorrà piu tempo rispetto la tua officina.";
        labels.expired_revision_multiple_alert ="Il camion %plate% ha la revisione scaduta!";

        // Avatar category captions.
        labels.males = "Men";
        labels.females = "Women";
        labels.specials = "Specials";
        labels.premium = "Premium";



        // Avatar and achievement texts, plus the two VTP shortcut buttons. `ask_for_email` states
        // a 10 VTP bonus as fixed text.
        labels.no_special_avatars = "Non hai nessun avatar speciale";
        labels.avatars = "Avatar";
        labels.achievements = "Realizzazione";
        labels.total_spent = "Spese";
        labels.hire_using_vtp = "Assumi subito con VTP";
        labels.buy_using_vtp = "Compra subito con  VTP";
        labels.ask_for_email = "Salva la tua mail per ricevere 10 VTP bonus!\nServirà se avrai bisogno di sopporto oppure hai dimenticato la password!";
        labels.no_money_for_gas = "Il camion non ha più gasolio. Se non hai abbastanza soldi per fare rifornimento, il camion rimarrà fermo!";
        labels.no_coffee_house = "La caffetteria non e ancora costruita!";
        labels.start_truck = "PARTENZA";

        // Only styles 1, 3 and 4 get a note. No `driving_style0_info`, `driving_style2_info` or
        // `driving_style5_info` is written here, although `driving_styles` has texts for indices 0
        // to 5.
        labels.driving_style1_info ="Consumo carburante da scalare!";
        labels.driving_style3_info = "Rischio di incidente elevato!";
        labels.driving_style4_info = "Rischio incidenti e di ammenda.\nNon e raccomandato l'uso a lungo periodo!";
        labels.no_service_trucks = "Nessun camion non ha bisogno di service!";

        // Report, error and statistics captions.
        labels.last_revision_raport = "Il rapporto dalla ultima revisione";
        labels.unknown_error = "Riprova per favore";
        labels.spent_wages = "Stipendi pagati";
        labels.spent_vtp = "VTP usati";

        // `%time%` is the only token in the season end notice.
        labels.seasson_end_in = "La stagione finisce tra %time%";

        // The Translate pairs are English key first, then Italian text.
        labels._trailers.Clear();
        // Clearing before adding is needed because `applyLabels` can run more than once, for
        // example through `applyStartLang` and later `applyGameLang`. Without the clears each run
        // would append another full set of pairs.
        labels._cargos.Clear();
        // Eight trailer types are added here. The English key is the value that has to match
        // elsewhere; the second argument is only the displayed text.
        labels._trailers.Add(new Translate("Frigo", "Frigorifero"));
        labels._trailers.Add(new Translate("Isothermal", "Isotermica"));
        labels._trailers.Add(new Translate("Tarpaulin", "Telone"));
        labels._trailers.Add(new Translate("Tank", "Cisterna"));
        labels._trailers.Add(new Translate("Silo", "Silo"));
        labels._trailers.Add(new Translate("Platform", "Piattaforma"));
        labels._trailers.Add(new Translate("Tipper", "Ricattabile"));
        labels._trailers.Add(new Translate("Wood", "Legna"));

        // The cargo keys vary in capitalisation, for example "Animal Food" against "Biological
        // waste". Any key compared against these has to match the spelling and case as written,
        // unless the comparison ignores case.
        labels._cargos.Add(new Translate("Aluminum",               "Aluminio"));
        labels._cargos.Add(new Translate("Animal Food",             "Cibo per animali"));
        labels._cargos.Add(new Translate("Apples",                  "Mele"));
        labels._cargos.Add(new Translate("Apricots",                "Albicocca"));
        labels._cargos.Add(new Translate("Auto Batteries",          "Batterie"));
        labels._cargos.Add(new Translate("Auto Parts",              "Pezzi per auto"));
        labels._cargos.Add(new Translate("Bananas",                 "Banane"));
        labels._cargos.Add(new Translate("Beer",                    "Birra"));
        labels._cargos.Add(new Translate("Benzine",                 "Benzina"));
        labels._cargos.Add(new Translate("Bicycles",                "Biciclette"));
        labels._cargos.Add(new Translate("Biological waste",        "Rifiuti biologici"));
        labels._cargos.Add(new Translate("Boards",                  "Tavole"));
        labels._cargos.Add(new Translate("Boulders",                "Massi"));
        labels._cargos.Add(new Translate("Bricks",                  "Mattoni"));
        labels._cargos.Add(new Translate("Broccoli",                "Broccoli"));
        labels._cargos.Add(new Translate("Butter",                  "Burro"));
        labels._cargos.Add(new Translate("Cabbage",                 "Cavolo"));
        labels._cargos.Add(new Translate("Cardboard",               "Cartone"));
        labels._cargos.Add(new Translate("Carrots",                 "Carota"));
        labels._cargos.Add(new Translate("Cellulose",               "Cellulosa"));
        labels._cargos.Add(new Translate("Cement",                  "Cemento"));
        labels._cargos.Add(new Translate("Ceramics",                "Ceramica"));
        labels._cargos.Add(new Translate("Cheese",                  "Formaggio"));
        labels._cargos.Add(new Translate("Cherries",                "Ciliegie"));
        labels._cargos.Add(new Translate("Chips",                   "Chips"));
        labels._cargos.Add(new Translate("Chocolate",               "Cioccolato"));
        labels._cargos.Add(new Translate("Clothing",                "Vestiti"));
        labels._cargos.Add(new Translate("Coal",                    "Carbone"));
        labels._cargos.Add(new Translate("Cocoa",                   "Cacao"));
        labels._cargos.Add(new Translate("Coffee",                  "Caffe"));
        labels._cargos.Add(new Translate("Cookies",                 "Biscotti"));
        labels._cargos.Add(new Translate("Corn",                    "Mais"));
        labels._cargos.Add(new Translate("Cosmetics",               "Cosmetici"));
        labels._cargos.Add(new Translate("Cranberries",             "Mirtilli"));
        labels._cargos.Add(new Translate("Cucumbers",               "Cetrioli"));
        labels._cargos.Add(new Translate("Detergent",               "Detergente"));
        labels._cargos.Add(new Translate("Diesel",                  "Diesel"));
        labels._cargos.Add(new Translate("Dishes",                  "Piatti"));
        labels._cargos.Add(new Translate("Eggs",                    "Uova"));
        labels._cargos.Add(new Translate("Fish",                    "Pesce"));
        labels._cargos.Add(new Translate("Floor tiles",             "Piastrelle per pavimenti"));
        labels._cargos.Add(new Translate("Flour",                   "Farina"));
        labels._cargos.Add(new Translate("Flowers",                 "Fiori"));
        labels._cargos.Add(new Translate("Foil",                    "Foglio"));
        labels._cargos.Add(new Translate("Footwear",                "Calzature"));
        labels._cargos.Add(new Translate("Furniture",               "Mobili"));
        labels._cargos.Add(new Translate("Garlic",                  "Aglio"));
        labels._cargos.Add(new Translate("Glass",                   "Vetro"));
        labels._cargos.Add(new Translate("Granite",                 "Granito"));
        labels._cargos.Add(new Translate("Grapes",                  "Uva"));
        labels._cargos.Add(new Translate("Gravel",                  "Ghiaia"));
        labels._cargos.Add(new Translate("Green peas",              "Piselli"));
        labels._cargos.Add(new Translate("Cables",                  "Cavi"));
        labels._cargos.Add(new Translate("Ice Cream",               "Gelato"));
        labels._cargos.Add(new Translate("Iron",                    "Ferro"));
        labels._cargos.Add(new Translate("Juices",                  "Succhi"));
        labels._cargos.Add(new Translate("Ketchup",                 "Ketchup"));
        labels._cargos.Add(new Translate("Kiwi",                    "Kiwi"));
        labels._cargos.Add(new Translate("Lemons",                  "Lemoni"));
        labels._cargos.Add(new Translate("Light Bulbs",             "Lampadine"));
        labels._cargos.Add(new Translate("Logs",                    "Tronchi"));
        labels._cargos.Add(new Translate("Lucerne Hay",             "Fieno di Lucerna"));
        labels._cargos.Add(new Translate("Marble",                  "Marmo"));
        labels._cargos.Add(new Translate("Mayonnaise",              "Maionese"));
        labels._cargos.Add(new Translate("Meat",                    "Carne"));
        labels._cargos.Add(new Translate("Milk",                    "Latte"));
        labels._cargos.Add(new Translate("Mushrooms",               "Funghi"));
        labels._cargos.Add(new Translate("Mustard",                 "Senape"));
        labels._cargos.Add(new Translate("Nails",                   "Chiodi"));
        labels._cargos.Add(new Translate("Oat",                     "Avena"));
        labels._cargos.Add(new Translate("Oil",                     "Olio"));
        labels._cargos.Add(new Translate("Oilseed",                 "Colza"));
        labels._cargos.Add(new Translate("Olive",                   "Olive"));
        labels._cargos.Add(new Translate("Onion",                   "Cipolla"));
        labels._cargos.Add(new Translate("Oranges",                 "Arance"));
        labels._cargos.Add(new Translate("Ornamental Trees",        "Alberi ornamentali"));
        labels._cargos.Add(new Translate("Paint",                   "Vernice"));
        labels._cargos.Add(new Translate("Pallets",                 "Pallet"));
        labels._cargos.Add(new Translate("Paper",                   "Carta"));
        labels._cargos.Add(new Translate("Parquet",                 "Parquet"));
        labels._cargos.Add(new Translate("Pasta",                   "Pasta"));
        labels._cargos.Add(new Translate("Peaches",                 "Pesche"));
        labels._cargos.Add(new Translate("Peanuts",                 "Arachidi"));
        labels._cargos.Add(new Translate("Pepper",                  "Pepe"));
        labels._cargos.Add(new Translate("Petroleum refuse",        "Rifiuti di petrolio"));
        labels._cargos.Add(new Translate("Pineapple",               "Ananas"));
        labels._cargos.Add(new Translate("Plums",                   "Prugne"));
        labels._cargos.Add(new Translate("Plywood",                 "Compensato"));
        labels._cargos.Add(new Translate("Potatoes",                "Patate"));
        labels._cargos.Add(new Translate("Processed Meats",         "Salami"));
        labels._cargos.Add(new Translate("Raspberry",               "Lampone"));
        labels._cargos.Add(new Translate("Rims",                    "Cerchioni"));
        // "Salad" and "Salad leaves" map to the same Italian text, so the displayed value alone
        // does not tell which key produced it.
        labels._cargos.Add(new Translate("Salad",                   "Insalata"));
        labels._cargos.Add(new Translate("Salad leaves",            "Insalata"));
        labels._cargos.Add(new Translate("Salt",                    "Sale"));
        labels._cargos.Add(new Translate("Sand",                    "Sabbia"));
        labels._cargos.Add(new Translate("Sawdust",                 "Segatura"));
        labels._cargos.Add(new Translate("Seafood",                 "Frutti di mare"));
        labels._cargos.Add(new Translate("Sour Cherry",             "Amarena"));
        labels._cargos.Add(new Translate("Strawberries",            "Fragole"));
        labels._cargos.Add(new Translate("Sugar",                   "Zucchero"));
        labels._cargos.Add(new Translate("Sunflower",               "Girasole"));
        labels._cargos.Add(new Translate("Tangerines",              "Mandarini"));
        labels._cargos.Add(new Translate("Tiles",                   "Piastrelle"));
        labels._cargos.Add(new Translate("Timber",                  "Legname"));
        labels._cargos.Add(new Translate("Tires",                   "Pneumatici"));
        labels._cargos.Add(new Translate("Tomatoes",                "Pomodori"));
        labels._cargos.Add(new Translate("Toys",                    "Giocattoli"));
        labels._cargos.Add(new Translate("Vinegar",                 "Aceto"));
        labels._cargos.Add(new Translate("Vodka",                   "Vodka"));
        labels._cargos.Add(new Translate("Waste",                   "Rifiuti"));
        labels._cargos.Add(new Translate("Water",                   "Acqua"));
        labels._cargos.Add(new Translate("Wheat",                   "Grano"));
        labels._cargos.Add(new Translate("Wine",                    "Vino"));
        labels._cargos.Add(new Translate("Wood pellets",            "Pellet"));
        labels._cargos.Add(new Translate("Yogurt",                  "Yogurt"));

        // Promotional texts for the purchase, exchange and rating screens. The 25 VTP figure in
        // `rate_game_text` is fixed text.
        labels.cheaper_via_paypal = "I VTP costano meno con PayPal";
        labels.exchange_money_text = "Puoi convertire i VTP in denaro virtuale!";
        labels.rate_game_text = "Offrici un voto e riceverai 25 VTP!";
        labels.rate_game_message = "Vota il gioco";
        // The currency is joined in when this line runs, not when the text is shown. With
        // `currency` set to "EUR" above, the stored text ends with "%MONEY% EUR per un periodo di
        // %DAYS% giorni con un interesse di %INTEREST%%". The final `%` after the token is a
        // literal percent sign, left once `%INTEREST%` is replaced.
        labels.bank_info = "Considerando il livello della tua azienda la banca ti può offrire un massimo di %MONEY% " + labels.currency + " per un periodo di %DAYS% giorni con un interesse di %INTEREST%%";
        // Built the same way as `bank_info`. With "EUR" this stores "La rata: %MONEY% EUR/giorno",
        // and a later change to `currency` does not reach this text until `applyLabels` runs
        // again.
        labels.bank_daily_rate = "La rata: %MONEY% " + labels.currency + "/giorno";
        // Loan and statistics captions for the bank screen.
        labels.tickets = "Multe";
        labels.finished_routes = "Percorsi finiti";
        labels.crashes = "Incidenti";
        labels.enter_amount ="Inserisci la somma";
        labels.get_loan ="Richiedi prestito";
        labels.total_loan ="Prestito";
        labels.daily_rate ="Rata giornaliera";
        labels.pay_one_rate ="Paga una rata";
        labels.pay_all_rates ="Paga tutte le rate";
        // Countdown words, with `we_start_in` shown before the remaining time and `seconds` after
        // it.
        labels.we_start_in = "Mancano";
        labels.seconds = "Secondi";
        labels.back = "Indietro";
        // The last assignment in the method, so it is only set if every array index and list call
        // above succeeded.
        labels.active_after_release = "Potrai connetterti e creare il tuo account soltanto dopo il lancio ufficiale!";
    }
}
