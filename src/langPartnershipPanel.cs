/*
 * Fills every caption of the partnership panel from labels when Start runs once. The tabs, the
 * upgrade block, the level-zero notice, the no_part_ group, the member lists, the member-editing
 * options and the settings each get their string here. Captions that appear twice share one
 * chained assignment. Texts are written only once, so strings changed in labels later are not
 * shown until these assignments run again.
 */
using UnityEngine;
using UnityEngine.UI;

public class langPartnershipPanel : MonoBehaviour {

	/// <summary>
	/// All fields are Inspector references used without null checks, so each one must be set, or
	/// Start stops at the first missing one.
	/// </summary>
	public Text tab1_inactive, tab1_active, tab2_inactive, tab2_active, tab3_inactive, tab3_active, tab4_inactive, tab4_active, tab5_inactive, tab5_active, parnership_title,
	upgrade, level, clock_points, upgrade_cost, stats, stats_list, working_time, finish_now, lvl0_warning,
	lvl0_info, no_part_invitations, no_part_requests, no_part_no_invite, no_part_no_request,
	no_part_new_part_name, no_part_open_new_part, members_list1, invitations_sent1, requests_received1,
	members_list2, invitations_sent2, requests_received2, invite_member, send_invitation,
	part_no_invitations, part_no_requests, leave_part, edit_member_nickname,
	edit_member_members, edit_member_wildcards, edit_member_settings, edit_member_save, edit_member_fire,
	settings_part_name, settings_receive_requests, settings_profile_message, settings_save_settings,
	settings_delete_button1, settings_delete_warning, settings_delete_button2;

	void Start () {
		// The first tab's two states and the panel title get one upper-cased string, because
		// chained assignment evaluates from the right.
		tab1_inactive.text = tab1_active.text = parnership_title.text = labels.partnership.ToUpper();;
		tab2_inactive.text = tab2_active.text = labels.season.ToUpper();
		tab3_inactive.text = tab3_active.text = labels.members.ToUpper();;
		tab4_inactive.text = tab4_active.text = labels.wildcards.ToUpper();;
		tab5_inactive.text = tab5_active.text = labels.settings.ToUpper();;
		upgrade.text = labels.upgrade.ToUpper();;
		level.text = labels.level.ToUpper();
		clock_points.text = labels.clock_points;
		upgrade_cost.text = labels.upgrade_cost;
		stats.text = labels.details.ToUpper();;
		// Two lines: the members limit above the next level's member count caption.
		stats_list.text = labels.members_limit + "\n" + labels.next_level_members;
        working_time.text = labels.working_time;
		finish_now.text = labels.finish_now;
		lvl0_warning.text = labels.lvl0_warning;
		lvl0_info.text = labels.lvl0_partnership;
		no_part_invitations.text = labels.invitations.ToUpper();;
		no_part_requests.text = labels.requests.ToUpper();;
		no_part_no_invite.text = labels.no_invitations_received;
		no_part_no_request.text = labels.no_requests_sent;
		no_part_new_part_name.text = labels.part_name;
		no_part_open_new_part.text = labels.open_new_part.ToUpper();;
		// Suffixes 1 and 2 mark the same caption placed in two spots, and both get one string.
		members_list2.text = members_list1.text = labels.members_list.ToUpper(); ;
		invitations_sent2.text = invitations_sent1.text = labels.invitations_sent.ToUpper(); ;
		requests_received2.text = requests_received1.text = labels.requests_received.ToUpper(); ;
		invite_member.text = labels.invite_member.ToUpper(); ;
		send_invitation.text = labels.send.ToUpper(); ;
		part_no_invitations.text = labels.no_invitations_sent;
		part_no_requests.text = labels.no_requests_received;
		settings_part_name.text = labels.part_name;
		settings_receive_requests.text = labels.receive_requests;
		settings_profile_message.text = labels.profile_message;
		settings_save_settings.text = labels.save_settings.ToUpper();;
		settings_delete_button1.text = labels.delete_part_button;
		settings_delete_button2.text = labels.i_want_to_delete_part;
		settings_delete_warning.text = labels.delete_part_warning;

		// These member-editing captions keep labels' own case, unlike the upper-cased buttons
		// around them.
		edit_member_nickname.text = labels.nickname;
		edit_member_members.text = labels.manage_members;
		edit_member_wildcards.text = labels.activate_wildcards;
		edit_member_settings.text = labels.edit_settings;
		edit_member_save.text = labels.save_settings;
		edit_member_fire.text = labels.fire_member;

		leave_part.text = labels.leave_partnership.ToUpper();;
	}
}
