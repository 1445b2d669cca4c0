/*
 * Fills a shared store of interface text with Spanish wording and unit abbreviations, and sets
 * three captions on the start screen. Most of the text goes into static fields, arrays and lists
 * on the labels type, so every screen that reads those members sees whichever language wrote them
 * last. applyStartLang runs the shared text pass and then writes the login, join and about
 * captions through the lb instance. applyGameLang chooses metric or imperial unit strings from
 * _ENV.metric and then runs the same text pass. The text pass clears the trailer and cargo lists
 * before refilling them, so running it more than once leaves a single copy of each entry.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Security.Cryptography;

/// <summary>
/// A public field on a MonoBehaviour is serialized by Unity, so the lb reference can be assigned on
/// the scene object that carries this component. Apart from that reference the component holds no
/// state; everything else it writes lives in static members of labels.
/// </summary>
public class esLang : MonoBehaviour
{
    /// <summary>
    /// This instance reference is used only for the three start-screen captions, and every other
    /// write goes through static members of labels. If lb is left unassigned, applyStartLang throws
    /// a NullReferenceException at the first caption, after all the shared text has already been
    /// written.
    /// </summary>
    public labels lb;
    /// <summary>
    /// This is the entry point for the start screen. It never calls applyUnit, so the six unit
    /// fields keep whatever values they already held; only applyGameLang sets them.
    /// </summary>
    public void applyStartLang()
    {
        // The shared text is written before the captions. The static labels are therefore complete
        // even if a caption write below throws because lb or one of its button fields is missing.
        applyLabels();

        // These three captions go straight onto the text objects held by lb and are not copied
        // into any labels field. applyGameLang does not rewrite them, so only this method sets
        // their wording.
        lb.LOGIN_BUTTON.text = "AUTENTIFICA";
        lb.JOIN_BUTTON.text = "CUENTA NUEVA";
        lb.ABOUT_BUTTON.text = "Sobre";
    }

    /// <summary>
    /// This is the entry point for the in-game screens: unit strings first, then all shared text.
    /// Neither step reads anything the other writes, because applyLabels never touches the six unit
    /// fields, so swapping the two calls would give the same result.
    /// </summary>
    public void applyGameLang()
    {
        applyUnit();
        applyLabels();
    }

    /// <summary>
    /// Picks one of two fixed sets of six unit abbreviations from the static _ENV.metric flag. Only
    /// display strings change here. No distance, speed, volume or weight value is converted, so any
    /// number shown next to these units must already be in the matching system.
    /// </summary>
    void applyUnit()
    {
        // Example: with metric on, a speed is labeled km/h and consumption L/100KM. With it off
        // they become mph and MPG. The two consumption units run in opposite directions, since a
        // lower L/100KM figure and a higher MPG figure both mean less fuel used, so the unit
        // string alone does not say which way a value improves.
        if (_ENV.metric)
        {
            labels.dUnit = "km";
            labels.sUnit = "km/h";
            labels.lUnit = "L";
            labels.tUnit = "T";
            labels.vUnit = "m3";
            labels.consUnit = "L/100KM";

        }
        else
        {
            // Both branches assign all six fields. Switching the flag and calling this again
            // therefore leaves no abbreviation from the other system behind.
            labels.dUnit = "mi";
            labels.sUnit = "mph";
            labels.lUnit = "GAL";
            labels.tUnit = "LBS";
            labels.vUnit = "ft3";
            labels.consUnit = "MPG";
        }
    }

    /// <summary>
    /// Overwrites every static label with Spanish text. The method only writes values; the one
    /// value it reads back is labels.currency near the end, which is set earlier in this same
    /// method. Array slots are assigned by index, so each target array must already exist and be
    /// long enough before this runs.
    /// </summary>
    void applyLabels()
    {
        // driving_styles is written at indices 0 to 5, so it needs at least six slots. A shorter
        // array throws IndexOutOfRangeException here, and that stops the method and leaves every
        // later label in its previous language.
        labels.driving_styles[0] = "EL CHOFER ESTÁ DESCANZANDO";
        labels.driving_styles[1] = "PARADO";
        labels.driving_styles[2] = "MANEJO ECONÓMICO";
        labels.driving_styles[3] = "MANEJO NORMAL";
        labels.driving_styles[4] = "MANEJO AGRESIVO";
        labels.driving_styles[5] = "MANEJO MÁS ALLÁ DEL LÍMITE";

        // The login and account forms take their text from plain static string fields. Assigning
        // them does not notify anything, so a screen already showing the old wording keeps it
        // until it reads these fields again.
        labels.login = "REGÍSTRATE";
        labels.username = "Usuario";
        labels.password = "Clave";
        labels.password_confirm = "Confirma la Clave";
        labels.create_new = "Cuenta nueva";
        labels.forgot_password = "¿Clave olvidada?";
        labels.new_account = "¡Cuenta nueva!";
        labels.already_registered = "¿Ya registrado?";
        labels.email = "Correo electrónico";

        labels.select = "Selecciona";
        labels.select_city_headqarter = "¿Dónde quieres construir tu sede?";
        labels.name_your_company = "¿Qué nombre tendrá tu empresa?";
        labels.company_name = "Nombre Empresa";
        // The currency code is fixed text, not taken from any locale setting. bank_info and
        // bank_daily_rate near the end copy this value into their strings when they are assigned.
        // Currency must therefore be set before them, and a later change to currency alone will
        // not reach those two strings until this method runs again.
        labels.currency = "EUR";
        // Singular and plural forms are separate fields (day and days, hour and hours). This
        // method stores both and chooses between neither; min is a third, shortened form of the
        // minute word.
        labels.day = "dia";
        labels.days = "dias";
        labels.months = "meses";
        labels.hours = "horas";
        labels.hour = "hora";
        labels.minutes = "minutos";
        labels.min = "min";
        labels.now = "Ahora";
        labels.ok = "OK";
        //BUILDINGS
        labels.gas_station = "Gasolinería";
        // Each building has its own named field, and the same words are written again into
        // building_array below. The two sets are independent assignments, so changing a building
        // name means editing it in both places.
        labels.accountancy = "Contabilidad";
        labels.warehouse = "Depósito";
        labels.garage = "Garaje";
        labels.partnership = "Parteneriado";
        labels.headquarter = "Sede Central";
        labels.dispatcher = "Dispecerato";
        labels.service = "Servicio";
        labels.coffe_house = "Cafetería";
        labels.training = "Instrucción";

        // building_array is written from index 1 to index 10, and slot 0 is not touched here, so
        // it keeps whatever it held before. The array needs at least 11 slots. Example:
        // building_array[6] and gas_station both end up as Gasolinería.
        labels.building_array[1] = "Sede Central";
        labels.building_array[2] = "Garaje";
        labels.building_array[3] = "Dispecerato";
        labels.building_array[4] = "Instrucción";
        labels.building_array[5] = "Servicio";
        labels.building_array[6] = "Gasolinería";
        labels.building_array[7] = "Parteneriado";
        labels.building_array[8] = "Depósito";
        labels.building_array[9] = "Contabilidad";
        labels.building_array[10] = "Cafetería";

        labels.level = "Nivel";
        labels.notifications = "Notificaciones";
        labels.history_transactions = "Histórico de Tranzacciones";
        labels.before = "Frente";
        labels.after = "Después";

        labels.clock = "Clock";
        labels.clocks = "Clocks";
        labels.clock_points = "Clock points";
        labels.next_clock_point_afer = "El próximo clock point más";
        labels.full_of_clock_points = "Reserva clock points llena";

        labels.hp = "CP";

        //TRUCKS
        labels.used_truck = "Camiones utilizados";
        // Some Spanish words are stored under several fields. Depósito, for example, goes to tank
        // here, to warehouse above and to the Tank trailer entry in the list further down. Each is
        // a separate assignment, so editing one leaves the others unchanged.
        labels.new_truck = "Camiones nuevos";
        labels.buy_used_truck = "Compra camiones utilizados";
        labels.buy_new_truck = "Compra camiones nuevos";
        labels.odometer = "Rodaje";
        labels.consumption = "Consumo";
        labels.engine = "Motor";
        labels.pollution = "Polución";
        labels.capacity = "Capacidad";
        labels.tank = "Depósito";
        labels.confort = "Confort";

        labels.mechanical = "Mecánica";
        labels.mechanics = "Mecánicos";
        labels.year_prod = "En fabricación";
        labels.buy = "Compra";
        labels.location = "Locación";
        labels.next_control = "Revisión";
        labels.eta = "ETA";
        labels.upgrade = "ACTUALIZACIÓN";
        labels.upgrade_cost = "Costo actualización";
        labels.details = "Detalles";
        labels.drivers = "Choferes";
        labels.drivers_on_duty = "Choferes en el trabajo";
        labels.free_drivers = "Choferes libres";
        labels.contracts = "Contratos";
        labels.free_trucks = "Camiones libres";


        //VARIOUS
        labels.upgrade_building_mandatory = "Mejora %building% en el nivel %level%.";
        labels.working_time = "Tiempo de trabajo";
        labels.finish_now = "FINALIZA AHORA";
        labels.finished = "FINALIZADO";
        labels.are_you_hurry = "¿Tienes prisa?";
        // Text that carries a %name% token, like %vtp% here, is stored with the token in place,
        // and this method performs no substitution. The \n escape puts a real line break into the
        // stored string, so the cost sentence begins on its own line.
        labels.pay_diamonds_speed_up_ask = "Puede cancelar el tiempo necesario de espera. \n Costo necesario: %vtp% VTP";
        labels.driver_blocked_for = "El chofer está bloqueado por la siguiente razón";
        labels.mechanic_blocked_for = "El mecánico está bloqueado por la siguiente razón";
        labels.truck_blocked_for = "El camión está bloqueado por la siguiente razón:";
        labels.name = "Nombre";
        labels.total_distance = "Distancia total";
        labels.wage = "Sueldo";
        labels.licenses = "Licencias";


        // Each confirm action has a _title field and an _ask field, assigned in two groups: the
        // five titles first (fire driver, fire mechanic, sell truck, sell trailer, unregister
        // truck), then the five questions. fire_driver on its own is the short one-word form.
        labels.fire_driver = "Despide";
        labels.fire_driver_title = "Despide chofer";
        labels.fire_mechanic_title = "Despide mecánico";
        labels.sell_truck_title = "Vende camión";
        labels.sell_trailer_title = "Vende trailer";
        labels.unregister_truck_title = "Eradia camión";
        labels.fire_driver_ask = "¿Estás seguro que quieres despedir a este chofer?";
        labels.fire_mechanic_ask = "Estás seguro que deseas despedir a este mecánico?";
        // The sell prompts put their %money% token after a \n, so the amount appears on a line
        // below the question.
        labels.sell_truck_ask = "Estás seguro que deseas vender este camión?\nRe %money%";
        labels.sell_trailer_ask = "Esti sigur ca doresti sa vinzi acest trailer?\nRecibirás la cantidad de %money%";
        labels.unregister_truck_ask = "A través de la cancelación del camión, anularás el número de matriculación siendo necesaria una otra autentificación. ¿\nContinúas con la eliminación del camión?";

        //ROUTING
        labels.jobs = "Contratación";
        labels.hire = "Contrata";
        labels.trucks = "Camiones";
        labels.truck = "Camión";
        labels.trailers = "Trailere";
        labels.care = "Mantenimiento";
        labels.waiting_time = "Tiempo de espera";
        labels.remove_waiting_time = "Elimina tiempo de espera";


        // ask_for_random_plate holds one \n and a %vtp% token, so its price sentence starts on a
        // second line. get_random_plate ends with a colon and carries no token.
        labels.trucks_list = "Lista de Camiones";
        labels.active_trucks = "Camiones activos";
        labels.register_plate_title = "Matriculación del camión";
        labels.register_plate = "Matriculación";
        labels.unregister_plate = "Eliminación";
        labels.used_trucks = "Camiones utilizados";
        labels.new_trucks = "Camiones nuevos";
        labels.custom_plate = "Número preferencial";
        labels.random_plate = "Número aleatorio";
        labels.ask_for_random_plate = "Deseas la matriculación con un número preferencial, o con uno aleatorio?\n¡El número preferencial está cobrado con %vtp% VTP y no necesita tiempo de espera!";
        labels.get_random_plate = "Introduce el número de matriculación:";

        labels.select_driver = "Seleccione el chofer:";
        labels.get_off_driver_title = "Eliberación del chofer";
        labels.get_off_driver_ask = "¿Deseas qué el chofer abandone este camión?";

        labels.hurry_up = "Apura";
        labels.sell = "Vende";





        labels.buy_new_trailer = "Compra trailer";
        labels.available_trailers = "Traileres disponibles";
        labels.attached = "Adjunto!";
        labels.detach_trailer = "Separa trailer";
        labels.detach_trailer_ask = "Deseas separar este trailer?";
        labels.premium_table = "Cuadro Premium";

        labels.map = "Mapa";
        labels.load = "Intenta";
        labels.unload = "Descarga";

        // routing and switch_drivers are stored in capitals, as are several other caption-style
        // texts in this method. The letter case is part of the stored string and is not adjusted
        // anywhere here.
        labels.routing = "DA RUTAS";
        labels.switch_drivers = "CAMBIA CHOFERES";

        labels.route = "RUTA";
        labels.energy = "Energía";
        labels.time = "Tiempo";
        labels.send = "Envía";
        labels.no_transports_here = "NINGÚN TRANSPORTE DISPONIBLE EN ESTA CIUDAD";
        labels.ask_for_loading = "¿Deseas cargar el camión y mandarlo en la ciudad de descarga? ";

        labels.driving_time = "Timepo para manejar";
        labels.total_time = "Tiempo total";
        labels.worked_hours = "Horas trabajadas";
        labels.average_speed = "Velocidad media";
        labels.money_received = "Dinero recibido";
        labels.experience_share = "Evolución experiencia";
        labels.damage_cargo = "Daño bienes";

        labels.service_needed = "Servicio necesario";
        // The revision reminder comes in a days form and an hours form, each with its own token
        // (%days% and %hours%). Both are stored, and the choice between them is not made in this
        // method.
        labels.revision_after_days = "Revisión dentro de  %days% días";
        labels.revision_after_hours = "Revisión dentro de %hours% horas";
        labels.revision_expired = "Revisión caducada!";
        labels.start_revision = "Comienza la revisión";

        // mechanic_condition is written at indices 0 to 5, ordered from the unknown state through
        // not working up to very good condition, so the array needs at least six slots.
        labels.mechanic_condition[0] = "Desconocido";
        labels.mechanic_condition[1] = "No functonal";
        labels.mechanic_condition[2] = "Servicio urgente";
        labels.mechanic_condition[3] = "Servicio recomendado";
        labels.mechanic_condition[4] = "Buen estado";
        labels.mechanic_condition[5] = "Muy buen estado";

        labels.repairs = "Reparaciones";
        labels.repair = "Repara";
        labels.price = "Precio";
        labels.mechanics_needed = "Mecánicos necesarios";
        labels.replace = "Reemplaza";
        labels.replace_part = "Reemplaza piesa";
        labels.not_reparable = "Esta piesa no puede ser reparada.";
        labels.assign = "Selecciona";
        labels.unassign = "Deseleccionar";
        // diamonds is stored as VTP, the same word that follows the %vtp% token in the plate and
        // speed-up prompts above, so both show the same word on screen.
        labels.diamonds = "VTP";
        labels.incorect_mechanics_number = "El número de mecánicos seleccionados no está adecuado.";


        labels.fuel_tanks = "Tanques";
        labels.fuel_tank = "Tanque";
        labels.fuel_left = "Permanecido";
        labels.refill = "Alimenta";

        labels.available_trucks = "Camiones disponibles";
        labels.fuel = "Combustible";

        //WARNINGS
        labels.infos = "INFORMACIONES";

        // The lvl0_ texts are long explanatory sentences with no tokens and no line breaks, so
        // whatever displays them has to wrap them itself.
        labels.lvl0_warning = "Este edificio funccionará después de levantarla al primer nivel por lo menos.";
        labels.lvl0_gas_station = "La gasolinería puede ser utilizada para la adquisición en catidades industriales de motorina en un precio bajo para que puedas alimentar los camiones de la sede.";
        labels.lvl0_service = "Una vez abierto el servicio podrás contratar mecánicos que harán revisiones, reparaciones o sustituirán piesas dañadas de los camiones.";
        labels.lvl0_warehouse = "Una vez construido el depósito podrás comprar camiones para la ciudad, traer mercancía en el depósito a la cual distribuirás más en adelantehacia los depósitos locales.";
        labels.lvl0_partnership = "Parteneriatul va permite sa va dezvoltati aliante cu mai multi jucatori pentru a debloca impreuna misiuni. Misiunile fac parte din diferite sezoane, care dureaza 20 zile fiecare.";
        labels.lvl0_coffeehouse = "En la cafetería te visitarán tus amigos. Estos comprarán cafeles, y con el dinero ganado podrá desbloquear varios beneficios.";
        // Messages for lists with nothing to show. Near-duplicates such as no_trucks,
        // no_trucks_available and no_trucks_in_headquarter are separate fields with their own
        // wording, so each one can be edited without affecting the others.
        labels.no_registered_trucks_with_driver = "¡No hay camiones registrados con choferes adjuntos!";
        labels.no_trucks_in_headquarter = "No hay camiones en la sede";
        labels.no_trucks_in_gas_station = "¡No hay camiones en la sede que necesiten motorina!";
        labels.no_trucks = "No hay camiones!";
        labels.no_trucks_available = "NO TIENES NINGÚN CAMIÓN DISPONIBLE";
        labels.no_trucks_available_supplier_info = "Los camiones tienen que estar en la carrera y tienen que tener adjunto un chofer y un trailer compatible.";
        labels.no_drivers = "¡No hay choferes!";
        labels.no_drivers_same_rating = "¡No hay choferes libres con rating por lo menos igual!";
        labels.no_mechanics = "¡No hay mecánicos!";
        labels.no_free_mechanics = "No hay mecánicos disponibles!";
        labels.no_trailers = "¡ No hay traileres!";
        // wrong_trailer and trailer_needed break over two lines with \n, unlike most of their
        // neighbours, so each shows as two short capitalised lines.
        labels.wrong_trailer = "TRAILER\nINCOMPATIBLE";
        labels.trailer_needed = "TRAILER\nNECESARIO";
        // expire_in_hours uses the token %h%, which differs from the %hours% token in
        // revision_after_hours. The two names are distinct tokens and are not interchangeable.
        labels.expire_in_hours = "Caduca en %h% horas";
        labels.expired = "Caducado";
        labels.cargos = "Bienes";
        labels.transports = "Transportes";
        labels.suppliers = "Proveedores";
        labels.close_supplier = "PROVEEDOR CERCANO";
        labels.transport_to_city = "TRANSPORTA\nEN LA CIUDAD";
        labels.find_supplier = "BUSCA \n PROVEEDOR";
        labels.not_needed = "NO ES \n NECESARIO";
        // supplier_info uses \n\n pairs to leave a blank line between each of its four paragraphs.
        // not_needed and find_supplier above use single \n breaks with spaces around them, and
        // those spaces are kept in the text.
        labels.supplier_info = "El camión será enviado hacia el proveedor más cercano del transporte elegido en base a tu sede\n\nAutomáticamente este estará cargado y enviado en el depósito de tu sede.\n\nDespués de la descarga , tendrás que utilizar un camión pequeño de ciudad para transportar la mercancía descargada en tu depósito hacia la empresa local del interior de la ciudad.\n\nEl pago del transporte se hará en la finalización del transporte hacia las empresas locales.";
        labels.incompatible_distribution = "La distribuición en este trailer no permite una estimación.";
        labels.no_long_trucks_with_driver_in_route = "No tiene ningún camión en carrera";
        labels.beneficiary = "BENEFICIARIO";
        labels.no_city_trucks_available = "NO TIENE NINGÚN CAMIÓN DE CIUDAD DISPONIBLE";
        labels.no_city_drivers_available = "NO TIENE NINGÚN CHOFER LIBRE";
        labels.demand_info = "Necesita un camión pequeño de ciudad y un chofer disponible para transportar la mercancía del depósito hacia los beneficiarios.\n Despés de la finalización del transporte, el chofer reghresa el camión en la sede y se convertirá disponible automáticamente.";
        labels.no_warehouse_storage_title = "NO TIENE NUNGÚNA MERCANCÍA EN EL DEPÓSITO!";
        labels.no_warehouse_storage_info = "Tiene que traer la mercancía con un camión grande al depósito de un proveedor.\n Después tiene que transportarla del depósito con un camión hacia las empresas locales.";
        labels.emergency_service = "SERVICIO\nURGENTE";
        labels.emergency_service_title = "SERVICIO DE EMERGENCIA";
        labels.emergency_service_info = "El camión está descompuesto en la carrera y ya no puede seguir, es obligatorio llamar a un servicio de asistencia.\nLas reparaciones costarán y necesitarán mucho más tiempo en el servicio propio.";
        labels.drivers_no_upgrades = "EL CHOFER ESTÁ INSTRUÍDO AL MÁXIMO!";
        labels.mechanics_no_upgrades = "EL MECÁNICO ESTÁ INSTRUÍDO AL MÁXIMO";

        // These three cargo property words are the same categories named by the three no_*_license
        // warnings further down.
        labels.fragile = "Frágiles";
        labels.danger = "Inflamables";
        labels.oversized = "De gran tamaño";

        // ago_time wraps a %time% token, while one_minute, one_hour and one_day are whole phrases
        // with no token, stored next to it.
        labels.ago_time = "Ahora: %time%";
        labels.one_minute = "Un minuto";
        labels.one_hour = "Una hora";
        labels.one_day = "Un día";

        //TOP
        labels.private_messages = "Mensajes privados";
        labels.send_message = "Envía mensaje";
        labels.write_message = "Escriba mensaje ...";
        labels.no_messages = "NO TIENE NINGÚN MENSAJE";

        labels.old = "Antiguedad";
        labels.city = "Horas";
        labels.country = "País";
        labels.money = "Dinero";
        labels.levels = "Niveles";
        labels.reputation = "Reputación";

        labels.page = "Página";
        labels.forward = "Delante";
        labels.backward = "Atrás";

        labels.partnerships = "Parteneriados";
        labels.current_season = "Temporada actual";
        labels.seasons = "Temporadas";

        labels.you = "Tú";

        labels.ask_return_route_title = "REGRESO DE LA RUTA";
        labels.ask_return_route_info = "El camión será regresado en la ciudad de donde salió.";

        labels.closest_supplier = "El proveedor más cercano:";
        labels.truck_location = "La locación del camión:";
        labels.claim = "OBTIENE";
        labels.claimed = "OBTENIDO";
        labels.too_early_member = " MIEMBRO\nDEMASIADO NUEVO";

        //PARTNERSHIPS

        labels.invitations = "Invitaciones";
        labels.requests = "Solicitudes";
        labels.part_name = "Nombre parteneriado";
        labels.receive_requests = "Recibe solicitudes";
        labels.profile_message = "Mensaje perfil";
        labels.save_settings = "Salva opciones";
        labels.open_new_part = "ABRE NUEVO PARTENERIADO";

        labels.no_invitations_received = "No has sido invitado a ningún parteneriado!";
        labels.no_requests_sent = "¡No has enviado ningúna solicitud para la inscripción en los parteneriados!";
        labels.no_invitations_sent = "¡No está enviada ningñuna invitación!";
        labels.no_requests_received = "No está recibida ningúna solicitud!";
        labels.administrator = "Administrador";
        labels.wildcards = "Wildcarduri";
        labels.members = "Miembros";
        labels.members_list = "Lista Miembros";
        labels.invitations_sent = "Invitaciones enviadas";
        labels.requests_received = "Solicitudes recibidas";
        labels.invite_member = "Invita jugador";
        labels.season = "Temporada";
        labels.settings = "Opcciones";
        labels.leave_partnership = "Deja el parteneriado";
        labels.leave_partnership_info = "Estás seguro que deseas abandonar el parteneriado?";
        labels.delete_part_warning = "Estás seguro que deseas borrar el parteneriado?\n ¡Esta acción es irreversible!\nPara la confirmación, escriba la clave:";
        labels.delete_part_button = "BORRA PARTENERIADO";
        labels.i_want_to_delete_part = "DESEO BORRAR EL PARTENERIADO";
        labels.nickname = "Nickname";
        labels.manage_members = "Edita Miembros";
        labels.activate_wildcards = "Activa Wildcarduri";
        labels.edit_settings = "Edita opcciones";
        labels.fire_member = "DESPIDA";
        labels.fire_member_warning = "Estás seguro que deseas despedir a este jugador el parteneriado?";
        labels.tax_duty = "Impuesto";
        labels.next_tax = "El siguiente impozit";
        labels.pay = "Paga";
        labels.postpone = "Pospone";
        labels.postpone_tax = "Pospone impuesto";
        // The 5% penalty in postpone_warning is literal wording. It is not built from any rate
        // value in this method, so the text cannot follow a change made anywhere else.
        labels.postpone_warning = "Tienes la posibilidad de atrasar el pago del impuesto con una semana.\nLa próxima semana pagarás el impuesto actuial con una penalización de 5% + el impuesto en el debido momento.";
        labels.statistics = "Estadísticas";

        //PROFILE
        labels.bank = "Banco";

        labels.add_friend = "AGREGUE AMIGO";
        labels.reject_friend = "ANULE SOLICITUD";
        labels.accept_friend = "ACCEPTE AMIGO";
        labels.delete_friend = "BORRE AMIGO";

        //MISSIONS
        labels.table = "Mesa";
        labels.friends = "Amigos";
        labels.collect = "Colecta";
        labels.benefits = "BENEFICIOS";


        //TOP WARNI`NG
        labels.selected_trucks_different_cities = "¡Los camiones seleccionados tienen que estar en la misma ciudad!";
        // Each selected_trucks_ message names one condition that blocks an action on a group of
        // selected trucks. selected_trucks_unloaded is the exception: a success message carrying
        // two tokens, %money% and %exp%.
        labels.selected_trucks_has_cargo = "¡Por lo menos uno de los camiones seleccionados ya está cargado.";
        labels.selected_trucks_city_trucks = "Por lo menos uno de los camiones seleccionados ya es camión de ciudad.";
        labels.selected_trucks_in_route = "Por lo menos uno de los camiones seleccionados ya está en la ruta!";
        labels.selected_trucks_needs_unload = "¡Por lo menos unos de los camiones tiene que descargar la mercancía!";
        labels.selected_trucks_blocked = "Por lo menos uno de los camiones seleccionado está bloqueado!";
        labels.selected_trucks_no_trailer = "Por lo menos uno de los camiones seleccionados no tiene trailer adjunto.";
        labels.selected_trucks_no_loaded = "Por lo menos uno de los camiones seleccionados no está cargado!";
        labels.selected_trucks_to_demand_city = "¡Por lo menos uno de los camiones seleccionados se dirige hacia la descarga!";
        labels.selected_trucks_no_demand_city = "¡Por lo menos uno de los camiones seleccionados no está en la ciudad de descarga!";
        labels.selected_trucks_no_route = "¡Por lo menos uno de los camiones seleccionados no está en la ruta!";
        labels.selected_trucks_no_second_driver = "Por lo menos uno de los camiones seleccionados no tiene dos choferes!";
        labels.selected_trucks_blocked_driver = "¡Por lo menos un chofer que tiene que ser cambiado está bloqueado!";
        labels.selected_trucks_unloaded = "Descargaste los camiones. Ganancias: %money% Experiencia: %exp%";



        //QUICK MENU
        labels.change_headquarter = "CAMBIA SEDE";
        labels.exchange_money = "CAMBIA DINERO";
        labels.increase_legal_speed = "SUBE LA VELOCIDAD LEGAL";
        labels.auto_switch_drivers = "CAMBIA LOS CHOFERES AUTOMÁTICAMENTE";
        labels.fast_sleep_driver = "DESCANSA CHOFERES";
        labels.direct_hire = "CONTRATA DIRECTAMENTE";
        labels.buy_trucks = "COMPRA CAMIONES";
        labels.exchange = "Cambia";
        // The amount in change_headquarter_info is part of the literal text rather than a token,
        // so it cannot follow any other value. The same holds for the VTP figures in the tutorial,
        // e-mail and rating texts further down.
        labels.change_headquarter_info = "'Tiene la posibilidad de cambiar la sede de la empresa y el nombre para 250 VTP.\n Si tienes mercancía en el depósito, esta será eliminada!";

        //OPTIONS
        labels.sounds = "Sonidos";
        labels.music = "Música";
        labels.current_password = "Clave actual";
        labels.new_password = "Clave nueva";
        labels.confirm_password = "Confirma clave nueva";
        labels.save = "SALVA";
        labels.reset_account = "REINICIA CUENTA";
        labels.new_passwords_are_different = "Las dos claves no coinciden!";
        labels.new_passwords_too_short = "La nueva clave es demasiado corta";
        labels.keep_account = "GUARDA LA CUENTA";
        labels.reset_account_title = "QUIERE REINICIAR LA CUENTA?";
        labels.reset_account_info = "Esta acción es ireversible.\n Con la reinición de la cuenta, perderá todos los camiones, edificios, y todos los empleados.\nReiniciarás el juego desde el principio. Los VTP y las opcciones premium  se guardarán\nPara la confirmación pon la clave: ";
        labels.wrong_password = "La clave actual es incorrecta!";
        labels.reseted_account = "LA CUENTA ESTÁ REINICIADA!\nTienes que autentificarte de nuevo!";
        labels.exit_game = "CIERRA EL JUEGO";

        //PREMIUM
        labels.buy_premium_table = "Tabelul premium va usureaza vizualizarea camioanelor, va permite gestionarea mai multor camioane in acelasi timp si ve ofera mai multe stiluri de condus.\nPret: %price% VTP/30 zile";
        labels.extend_premium_table = "Tabelul premium va usureaza vizualizarea camioanelor si va permite gestionarea mai multor camioane in acelasi timp si ve ofera mai multe stiluri de condus.\nAi deja acest serviciu activat pentru %days% zile. Doresti sa prelungesti?\nPret: %price% VTP/30 zile";
        labels.buy_premium_drivers = "Acest serviciu va permite inlocuirea automata soferilor in echipaj in momentul in care unul din ei este prea obosit. De semenea soferii vor obosi cu 10% mai greu\nPret: %price% VTP/30 zile";
        labels.extend_premium_drivers = "Acest serviciu va permite inlocuirea automata soferilor in echipaj in momentul in care unul din ei este prea obosit. De semenea soferii vor obosi cu 10% mai greu\nAi deja acest serviciu activat pentru %days% zile. Doresti sa prelungesti?\nPret: %price% VTP/30 zile";
        labels.buy_premium_speed = "Acest serviciu permite rularea camioanelor cu o viteza de 10% mai mare. (Pentru primele trei stiluri de condus nu se primeste amenda)\nPret: %price% VTP/30 zile";
        labels.extend_premium_speed = "Acest serviciu permite rularea camioanelor cu o viteza de 10% mai mare. (Pentru primele trei stiluri de condus nu se primeste amenda)\nAi deja acest serviciu activat pentru %days% zile. Doresti sa prelungesti?\nPret: %price% VTP/30 zile";

        labels.no_table_actived = "EL CUADRO PREMIUM YA NO ESTÁ ACTIVO";
        labels.activate = "ACTIVA";

        //FAST HIRE
        labels.fast_sleep_info = "Puede descansar automáticamente los choferes con la energia bajo 75% de la lista de camiones activos.";
        labels.hire_directly = "CONTRATADIRECTAMENTE";
        labels.gender_neselected = "GÉNERO NESELECCIONADO";
        labels.job_type_neselected = "TRABAJO NESELECCIONADO";
        labels.rating_neselected = "RATING NESELECCIONADO";
        labels.male = "Hombret";
        labels.female = "Mujer";
        labels.driver = "Chofer";
        labels.mechanic = "Mecánico";
        labels.job_surname = "Nombre";
        labels.job_name = "Prenombre";
        labels.random_name_info = "No complete, para recibir el nombre aleatorio";


        //COMPANY PAGE
        labels.long_haul = "Carrera larga";
        // The company page texts come in current-level and next-level pairs, such as
        // current_level_fuel with next_level_fuel and tax_current_level with tax_next_level. Each
        // side of a pair is its own field.
        labels.level_limit = "Límite nivel";
        labels.drivers_on_trucks = "Choferes en camión";
        labels.next_level = "Siguiente nivel";
        labels.last_advenced_hired_driver = "El último chofer avanzado";
        labels.last_advenced_truck_bought = "El último camión avanzado";
        labels.long_haul_trucks = "Camiones de carrera larga";
        labels.city_trucks = "Camiones de ciudad";
        labels.in_route = "En carrera";
        labels.stopped_trucks = "Estacionados en la carretera";
        labels.in_city = "En la ciudad";
        labels.loaded_trucks = "Cargados";

        labels.actual_level_execution_time = "Tiempo ejecución nivel actual";
        labels.next_level_execution_time = "Tiempo ejecución siguiente nivel";

        labels.hired_mechanics = "Mecánicos contratados";
        labels.busy_mechanics = "Mecánicos ocupados";
        labels.trucks_in_garage = "Camiones en el garaje";
        labels.last_advenced_mechanic_bought = "El último mecánico avanzado";

        labels.current_level_fuel = "Combustible nivel actual";
        labels.next_level_fuel = "Combustibil nivel siguiente";
        labels.needed_fuel = "Combustibil necesar";

        labels.members_limit = "Límite miembros";
        labels.members_joined = "Miembros inscritos";
        labels.next_level_members = "Miembros nivel siguiente";
        labels.position = "Posición";
        labels.experience = "Experiencia";
        labels.activated_wildcards = "Wildcarduri activos";

        labels.deposit_aprox_limit = "Límite depósito (aproximadamente)";
        labels.deposited = "Depositado";
        labels.next_level_limit = "Límite nivel siguiente";
        labels.to_supplier = "Hacia el proveedor";
        labels.to_deposit = "Hacia el depósito";

        labels.tax_current_level = "Impuesto nivel actual";
        labels.tax_next_level = "Impuesto nivel siguiente";

        labels.all_paid_taxes = "Impuestos `pagados";

        labels.current_level_seats = "Sillas nivel actual";
        labels.current_level_friends = "Amigos nivel actual";
        labels.next_level_seats = "Sillas nivel siguiente";
        labels.next_level_friends = "Amigos nivel siguiente";
        labels.sold_coffees = "Cafeles vendidos";
        labels.last_15_mins = "Los últimos 15 minutos";
        labels.last_24_hours = "Las últimas 24 horas";


        //TUTORIAL
        labels.tutorial[0] = "¡Hola!\nYo seré tu instructor de Virtual Truck Manager.\nVamos a empezar!";
        // tutorial is written at indices 0 to 25, with index 0 on the line above, so the array
        // needs at least 26 slots. Index 1 carries a %company% token after a line break.
        labels.tutorial[1] = "Acabas de crear tu empresa\n%company%";
        labels.tutorial[2] = "Eres responsable con la administración de la empresa y de transportar la mercancía utilizando a los choferes y a los camiones!";
        labels.tutorial[3] = "Ahora vamos a comprar el primer camión y a contratar a los choferes que manejarán tu camión!";
        labels.tutorial[4] = "Entraomos en la sede principal para contratar a dos choferes!";
        labels.tutorial[5] = "¡Contrata dos choferes!\n¡Trabajarán juntos los dos en equipaje en el camíón que compraré!";
        labels.tutorial[6] = "¡Vamos al garaje para comprar un camión!";
        labels.tutorial[7] = "Vamos a entrar en el garaje para comprar un camión y un trailer!";
        labels.tutorial[8] = "Cuatro veces al día aparecen camiones mejores a la venta, pero el primer camión está siempre disponible.";
        labels.tutorial[9] = "Ahora es el momento de comprar un trailer que utilizaremos para cargar la mercancía";
        labels.tutorial[10] = "¡Para los principiantes, se recomienda el frigorífico!\n¡Encontrarás transportes de lo más fácil para este trailer!";
        labels.tutorial[11] = "¡Acá está tu lista de camiones. Vamos a adjuntar el nuevo trailer comprado al camión!";
        labels.tutorial[12] = "¡Acá administras tu camión que seleccionaste.\nEn roimer lugar, vamos a adjunat el trailer!";
        labels.tutorial[13] = "Ahora tendremos que poner en el camión a los choferes a los cuales hemos contratado hace antes.";
        labels.tutorial[14] = "¡En un camión de carrera larga, tienes la posibilidad de poner a dos choferes, cuales trabajarán juntos en equipaje!";
        labels.tutorial[15] = "¡El camión no puede circular legalmente si no está matriculado!";
        labels.tutorial[16] = "¡Los números prefernciales cuestan 25 VTP la primera matriculación es gratis!";
        labels.tutorial[17] = "¡El camión y los choferes están preparados!\n¡Inmediatamente arrancamos!";
        labels.tutorial[18] = "En el despachador administraremos las rutas y los transportes de los camiones de carrera larga.";
        labels.tutorial[19] = "¡Tienes la posibilidad de irte vacío, o de cargar también la mercancía para transportarla!";
        labels.tutorial[20] = "¡Cuando un chofer se cansa, apretando en estos, podrás intercambiarlos para que maneje el descansado!";
        labels.tutorial[21] = "Ahora arranca el camión.\n¡Más tarde, del cuadro premium tendrás la posibilidad de utilizar más estilos de manejar!";
        labels.tutorial[22] = "¡FELICIDADES!\n¡Has hecho el tutorial completo!¡Ahora falta por descubrir solo el resto del juego!";
        labels.tutorial[23] = "¡El chofer saldrá en dos minutos y tú le podrás seguir la actividad!";
        labels.tutorial[24] = "¡Muchísimas sorpresas te están esperando, y muchas se desbloquean a continuación!";
        labels.tutorial[25] = "Tot care sa nu uiti... Los camiones de rating I necesitam una revisión cada 15 días. Te recomiendo la construcción del servicio!";



        // The three license warnings match the fragile, danger and oversized categories set
        // earlier. Each ends with the same parenthesised note that resting drivers count too.
        labels.no_fragile_license = "Por lo menos uno de los choferes no tiene licencia para transportes frágiles. (También los choferes descansan)";
        labels.no_danger_license = "Por lo menos uno de los choferes no tiene licencia para transportes inflamables.(También los choferes descansan)";
        labels.no_oversized_license = "Por lo menos uno de los choferes no tiene licencia para los transportes agabariticos.(También los choferes descansan)";

        labels.unit = "unidad";
        labels.contact_us = "ESCRÍBENOS";
        labels.contact_us_text = "¡En el caso en el cual deseas transmitir algo, puede abrir un ticket.\nPor favor utiliza el e-mail que tienes asociado con la cuenta e incluye en el mensaje el usuario!";
        labels.leaderboard = "CLASIFICACIÓN";

        labels.load_power = "Fuerza tracción";
        labels.auto_refill = "Auto Alimentación";

        //SYSTEM 1.5
        labels.level_limit_routed = "Rutas activas nivel actual";
        labels.next_level_limit_routed = "Rutas activas nivel siguiente";

        // There are three version texts: too_old_version as the heading, you_must_upgrade for an
        // update that is required and you_should_upgrade for one that is recommended.
        labels.too_old_version = "Tenemos una versión más nueva";
        labels.you_must_upgrade = "¡Esta versión es demasiado vieja y tiene que ser actualizada!";
        labels.you_should_upgrade = "¡Le recomendamos actualizar el juego en una variante más nueva!";

        // more_available_after ends with a colon and a space, and that trailing space is kept as
        // part of the string.
        labels.more_available_after = "Más disponibles dentro: ";

        // The easyStep texts are three consecutive messages for a first-run account flow, and each
        // one uses \n to split its greeting from its question or instruction.
        labels.easyStep1 = "¡Hola! Parece ser la primera vez en este juego!\n¿Ya tienes una cuenta?";
        labels.easyStep2 = "¡No hay ningún problema!\nElige entonces un nombre.\n¡Ten cuidado, que no lo podrás cambias después!";
        labels.easyStep3 = "El último paso!\n¡Selecciónate una clave para proteger tu cuenta!";
        labels.yes_i_have_acc = "¡SÍ, tengo cuenta!";
        labels.no_i_dont_have = "¡NO, pero deseo!";
        labels.next = "Continúa";
        labels.cancel = "Anula";
        labels.remind_me = "¡Recuérdame";

        labels.expired_revision_title = "Revisión caducada";
        labels.expired_revision_info = "El camión tiene la revisión caducada y no puede seguir más, es obligatorio llamar a un servicio de asistencia y la realización de todas las reparaciones urgentes.\nLas reparaciones costarán más y necesitarán más tiempo que en el servicio propio.";
        // expired_revision_multiple_alert names the affected truck through a %plate% token, while
        // expired_revision_info above has no token.
        labels.expired_revision_multiple_alert = "¡El camión %plate% tiene la revisión caducada!";
        //avatar
        labels.males = "Hombres";
        labels.females = "Mujeres";
        labels.specials = "Especiales";
        labels.premium = "Premium";
        labels.no_special_avatars = "No tiene ningún avatar especial";
        labels.avatars = "Avatares";
        //achievements
        labels.achievements = "Realizaciones";
        labels.total_spent = "Gastos";
        labels.hire_using_vtp = "Contrata directamente utilizando VTP";
        labels.buy_using_vtp = "Compra directamente utilizando VTP";
        labels.ask_for_email = "¡Salva tu e-mail para recibir 10 VTP bonus!\nSerá necesario en el caso de necesitar soporte o si se te olvida la clave de la cuenta!";
        labels.no_money_for_gas = "El camión ya no tiene motorina. ¡Si no tienes suficiente dinero para la alimentación, el camión no saldrá!";
        labels.no_coffee_house = "¡La cafetería no está construída!";
        labels.start_truck = "ARRANCA";
        labels.driving_style1_info = "Consumo de carburante bajo";
        labels.driving_style3_info = "Riesgo de accidente bajo";
        labels.driving_style4_info = "Riesgo de accidente y de multa.\nNo se recomienda la utlización en un período más largo";
        //GENERAL:
        labels.no_service_trucks = "¡Ningún camión necesita servicio!";
        labels.last_revision_raport = "¡El informe de la última revisión!";
        labels.unknown_error = "¡Por favor, reintentar!";
        labels.spent_wages = "Sueldos pagados";
        labels.spent_vtp = "VTP utilizados";
        labels.seasson_end_in = "La temporada termina dentro %time%";
        labels.cheaper_via_paypal = "VTP más baratos a través de PayPal";
        labels.exchange_money_text = "Puede hacer una conversia del VTP en dinero dentro del juego";
        labels.rate_game_text = "Ofrécenos un rating y reciva 50 VTP!";
        labels.rate_game_message = "Vota el juego";

        #region lists
        // Both lists are emptied before they are refilled because applyLabels runs from both
        // applyStartLang and applyGameLang. Without these Clear calls, each extra pass would
        // append another 8 trailer entries and 117 cargo entries after the existing ones.
        labels._trailers.Clear();
        labels._cargos.Clear();
        // Each Translate is built from an English name followed by its Spanish text. List order is
        // the order of these Add calls, so index positions change whenever an entry is inserted or
        // moved.
        labels._trailers.Add(new Translate("Frigo", "Enfriador"));
        labels._trailers.Add(new Translate("Isothermal", "Isotérmica"));
        labels._trailers.Add(new Translate("Tarpaulin", "Lona alquitranada"));
        labels._trailers.Add(new Translate("Tank", "Depósito"));
        labels._trailers.Add(new Translate("Silo", "Silo"));
        labels._trailers.Add(new Translate("Platform", "Plataforma"));
        labels._trailers.Add(new Translate("Tipper", "Volquete"));
        labels._trailers.Add(new Translate("Wood", "Madera"));
        // The same Spanish text can appear in both lists, for example Madera for the Wood trailer
        // and for the Timber cargo. A lookup by Spanish text alone can therefore match more than
        // one entry.
        labels._cargos.Add(new Translate("Aluminum", "Aluminio"));
        labels._cargos.Add(new Translate("Animal Food", "Comida para animales"));
        labels._cargos.Add(new Translate("Apples", "Manzanas"));
        labels._cargos.Add(new Translate("Apricots", "Albaricoques"));
        labels._cargos.Add(new Translate("Auto Batteries", "Baterías de auto"));
        labels._cargos.Add(new Translate("Auto Parts", "Autopartes"));
        labels._cargos.Add(new Translate("Bananas", "Plátanos"));
        labels._cargos.Add(new Translate("Beer", "Cerveza"));
        labels._cargos.Add(new Translate("Benzine", "Bencina"));
        labels._cargos.Add(new Translate("Bicycles", "Bicicletas"));
        labels._cargos.Add(new Translate("Biological waste", "Residuos biologicos"));
        labels._cargos.Add(new Translate("Boards", "Tableros"));
        labels._cargos.Add(new Translate("Boulders", "Cantos rodados"));
        labels._cargos.Add(new Translate("Bricks", "Ladrillos"));
        labels._cargos.Add(new Translate("Broccoli", "Brócoli"));
        labels._cargos.Add(new Translate("Butter", "Mantequilla"));
        labels._cargos.Add(new Translate("Cabbage", "Repollo"));
        labels._cargos.Add(new Translate("Cardboard", "Cartulina"));
        labels._cargos.Add(new Translate("Carrots", "Zanahorias"));
        labels._cargos.Add(new Translate("Cellulose", "Celulosa"));
        labels._cargos.Add(new Translate("Cement", "Cemento"));
        labels._cargos.Add(new Translate("Ceramics", "Cerámica"));
        labels._cargos.Add(new Translate("Cheese", "Queso"));
        labels._cargos.Add(new Translate("Cherries", "Guindas"));
        labels._cargos.Add(new Translate("Chips", "Chips"));
        labels._cargos.Add(new Translate("Chocolate", "Chocolate"));
        labels._cargos.Add(new Translate("Clothing", "Ropa"));
        labels._cargos.Add(new Translate("Coal", "Carbón"));
        labels._cargos.Add(new Translate("Cocoa", "Cacao"));
        labels._cargos.Add(new Translate("Coffee", "Café"));
        labels._cargos.Add(new Translate("Cookies", "Galletas"));
        labels._cargos.Add(new Translate("Corn", "Maíz"));
        labels._cargos.Add(new Translate("Cosmetics", "Cosméticos"));
        labels._cargos.Add(new Translate("Cranberries", "Arándanos"));
        labels._cargos.Add(new Translate("Cucumbers", "Pepinos"));
        labels._cargos.Add(new Translate("Detergent", "Detergente"));
        labels._cargos.Add(new Translate("Diesel", "Diesel"));
        labels._cargos.Add(new Translate("Dishes", "Platos"));
        labels._cargos.Add(new Translate("Eggs", "Huevos"));
        labels._cargos.Add(new Translate("Fish", "Pez"));
        labels._cargos.Add(new Translate("Floor tiles", "Baldosas"));
        labels._cargos.Add(new Translate("Flour", "Harina"));
        labels._cargos.Add(new Translate("Flowers", "Flores"));
        labels._cargos.Add(new Translate("Foil", "Frustrar"));
        labels._cargos.Add(new Translate("Footwear", "Calzado"));
        labels._cargos.Add(new Translate("Furniture", "Mueble"));
        labels._cargos.Add(new Translate("Garlic", "Ajo"));
        labels._cargos.Add(new Translate("Glass", "Vaso"));
        labels._cargos.Add(new Translate("Granite", "Granito"));
        labels._cargos.Add(new Translate("Grapes", "Uvas"));
        labels._cargos.Add(new Translate("Gravel", "Grava"));
        labels._cargos.Add(new Translate("Green peas", "Guisantes verdes"));
        labels._cargos.Add(new Translate("Cables", "Cables"));
        labels._cargos.Add(new Translate("Ice Cream", "Helado"));
        labels._cargos.Add(new Translate("Iron", "Planchar"));
        labels._cargos.Add(new Translate("Juices", "Zumos"));
        labels._cargos.Add(new Translate("Ketchup", "Ketchup"));
        labels._cargos.Add(new Translate("Kiwi", "Kiwi"));
        labels._cargos.Add(new Translate("Lemons", "Limones"));
        labels._cargos.Add(new Translate("Light Bulbs", "Bombillas"));
        labels._cargos.Add(new Translate("Logs", "Troncos"));
        labels._cargos.Add(new Translate("Lucerne Hay", "Lucerne Hay"));
        labels._cargos.Add(new Translate("Marble", "Mármol"));
        labels._cargos.Add(new Translate("Mayonnaise", "Mayonesa"));
        labels._cargos.Add(new Translate("Meat", "Carne"));
        labels._cargos.Add(new Translate("Milk", "Leche"));
        labels._cargos.Add(new Translate("Mushrooms", "Hongos"));
        labels._cargos.Add(new Translate("Mustard", "Mostaza"));
        labels._cargos.Add(new Translate("Nails", "Clavos"));
        labels._cargos.Add(new Translate("Oat", "Avena"));
        labels._cargos.Add(new Translate("Oil", "Aceite"));
        labels._cargos.Add(new Translate("Oilseed", "Alfalfa"));
        labels._cargos.Add(new Translate("Olive", "Aceituna"));
        labels._cargos.Add(new Translate("Onion", "Cebolla"));
        labels._cargos.Add(new Translate("Oranges", "Naranjas"));
        labels._cargos.Add(new Translate("Ornamental Trees", "Árboles ornamentales"));
        labels._cargos.Add(new Translate("Packages", "Paquetes"));
        labels._cargos.Add(new Translate("Paint", "Pintar"));
        labels._cargos.Add(new Translate("Pallets", "Paletas"));
        labels._cargos.Add(new Translate("Paper", "Papel"));
        labels._cargos.Add(new Translate("Parquet", "Parquet"));
        labels._cargos.Add(new Translate("Pasta", "Pastas"));
        labels._cargos.Add(new Translate("Peaches", "Duraznos"));
        labels._cargos.Add(new Translate("Peanuts", "Cacahuates"));
        labels._cargos.Add(new Translate("Pepper", "Pimienta"));
        labels._cargos.Add(new Translate("Petroleum refuse", "Basura de petroleo"));
        labels._cargos.Add(new Translate("Pineapple", "Piña"));
        labels._cargos.Add(new Translate("Plums", "Ciruelas"));
        labels._cargos.Add(new Translate("Plywood", "Madera contrachapada"));
        labels._cargos.Add(new Translate("Potatoes", "Papas"));
        labels._cargos.Add(new Translate("Processed Meats", "Salchicha"));
        labels._cargos.Add(new Translate("Raspberry", "Frambuesa"));
        labels._cargos.Add(new Translate("Rims", "Ruedas"));
        labels._cargos.Add(new Translate("Salad", "Ensalada"));
        labels._cargos.Add(new Translate("Salad leaves", "Hojas de ensalada"));
        labels._cargos.Add(new Translate("Salt", "Sal"));
        labels._cargos.Add(new Translate("Sand", "Arena"));
        labels._cargos.Add(new Translate("Sawdust", "Serrín"));
        labels._cargos.Add(new Translate("Seafood", "Mariscos"));
        labels._cargos.Add(new Translate("Sour Cherry", "Cereza agria"));
        labels._cargos.Add(new Translate("Strawberries", "Fresas"));
        labels._cargos.Add(new Translate("Sugar", "Azúcar"));
        labels._cargos.Add(new Translate("Sunflower", "Girasol"));
        labels._cargos.Add(new Translate("Tangerines", "Mandarinas"));
        labels._cargos.Add(new Translate("Tiles", "Azulejos"));
        labels._cargos.Add(new Translate("Timber", "Madera"));
        labels._cargos.Add(new Translate("Tires", "Llantas"));
        labels._cargos.Add(new Translate("Tomatoes", "Tomates"));
        labels._cargos.Add(new Translate("Toys", "Juguetes"));
        labels._cargos.Add(new Translate("Vinegar", "Vinagre"));
        labels._cargos.Add(new Translate("Vodka", "Vodka"));
        labels._cargos.Add(new Translate("Waste", "Residuos"));
        labels._cargos.Add(new Translate("Water", "Agua"));
        labels._cargos.Add(new Translate("Wheat", "Trigo"));
        labels._cargos.Add(new Translate("Wine", "Vino"));
        labels._cargos.Add(new Translate("Wood pellets", "Pellets de madera"));
        labels._cargos.Add(new Translate("Yogurt", "Yogur"));
        #endregion

        //BANK
        labels.bank_info = "Tomando en cosideración el nivel de la empresa, el banco le puede ofrecer máximo %MONEY% " + labels.currency + " en un período de %DAYS% días con un interés de %INTEREST%%";
        // bank_info above and this rate text join labels.currency in once, at the moment they are
        // assigned. With currency set to EUR, this field holds "Tarifa: %MONEY% EUR/día". The
        // %MONEY%, %DAYS% and %INTEREST% tokens are upper case, unlike the lower-case %money% used
        // elsewhere, so they are distinct token names. In bank_info, the % that follows %INTEREST%
        // is a literal percent sign.
        labels.bank_daily_rate = "Tarifa: %MONEY% " + labels.currency + "/día";
        //SYSTEM 2.1
        labels.tickets = "Multas";
        // tickets, finished_routes and crashes are three plain headings with no tokens. The loan
        // texts that follow are likewise fixed words with no amounts built in.
        labels.finished_routes = "Rutas terminadas";
        labels.crashes = "Accidentes";

        labels.enter_amount = "Introduzca la cantidad";
        labels.get_loan = "Solicita crédito";
        labels.total_loan = "Préstamo";
        labels.daily_rate = "Diario";
        labels.pay_one_rate = "Paga un impuesto";
        labels.pay_all_rates = "Paga todos los impuestos";

        //GENERAL
        labels.we_start_in = "Comenzaremos después de";
        labels.seconds = "Segundos";
        labels.back = "Atras";

        // The method is a straight run of assignments, so reaching this line means every label
        // above was written. An out-of-range index at any earlier array write would stop the
        // method there, leaving this string and all the ones after the failure in their previous
        // language.
        labels.active_after_release = "¡Podrás iniciar sesión y crear una nueva cuenta después del lanzamiento oficial!";
    }
}
