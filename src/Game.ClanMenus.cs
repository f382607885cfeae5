/*
 * Runs the clan screens: the joined-clan view with its looping motto ticker and member list, the
 * leaderboards, the create-clan form, motto editing and invite sharing. InCrew fills the joined
 * view and restarts the ScrollMessage coroutine, which needs the two motto copies that
 * MyCrewShowMotto writes. On the create form, CrewCheckName and CrewCheckTag set the two approval
 * flags, and CrewCheckBadge reads both to unlock the later fields, so CrewCreateReset must run
 * first to start from a locked form. ShowBoards keeps the last list and rank for each board in
 * fields.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public partial class Game : MonoBehaviour
{
public virtual IEnumerator ScrollMessage ()
{
// Waits one frame before reading any sizes, so the layout reflects the text set just before the
// coroutine started.
yield return null;
// The message fits when it is narrower than the parent minus a 70-unit margin; for example, a
// 300-wide message in a 400-wide parent fits (300 < 330) and is centred at x = 200 - 150 = 50.
if (MyCrewMessageRect.sizeDelta.x < MyCrewMessageParent.sizeDelta.x - 70) //Fits
	{
	MyCrewMessageRect.anchoredPosition = new Vector2(MyCrewMessageParent.sizeDelta.x / 2 - MyCrewMessageRect.sizeDelta.x / 2, MyCrewMessageRect.anchoredPosition.y);
	// Parks the second copy far to the right so that only the centred copy shows.
	MyCrewMessageRect2.anchoredPosition = new Vector2(9999, MyCrewMessageRect2.anchoredPosition.y);
	}
else //Scroll
	{
	MyCrewMessageRect.anchoredPosition = new Vector2(100, MyCrewMessageRect.anchoredPosition.y);
	// The second copy trails the first by the message width plus a 70-unit gap; a 600-wide message
	// at x = 100 puts the copy at 770.
	MyCrewMessageRect2.anchoredPosition = new Vector2(MyCrewMessageRect.anchoredPosition.x + MyCrewMessageRect.sizeDelta.x + 70, MyCrewMessageRect2.anchoredPosition.y);
	// Never exits, so the coroutine runs until it is stopped by name.
	while (true)
		{
		// Both copies move left by 50 units per second, scaled by the canvas scale factor.
		MyCrewMessageRect.anchoredPosition = new Vector2(MyCrewMessageRect.anchoredPosition.x - 50 * Time.deltaTime * TheCanvas.scaleFactor, MyCrewMessageRect.anchoredPosition.y);
		MyCrewMessageRect2.anchoredPosition = new Vector2(MyCrewMessageRect2.anchoredPosition.x - 50 * Time.deltaTime * TheCanvas.scaleFactor, MyCrewMessageRect2.anchoredPosition.y);
		// Once a copy has scrolled fully off the left edge, it jumps behind the other copy plus
		// the 70 gap, but never to a point left of the parent's right edge, so the two copies
		// leapfrog without overlapping.
		if (MyCrewMessageRect.anchoredPosition.x < -MyCrewMessageRect.sizeDelta.x) //Repeat
			MyCrewMessageRect.anchoredPosition = new Vector2(Mathf.Max(MyCrewMessageParent.sizeDelta.x, MyCrewMessageRect2.anchoredPosition.x + MyCrewMessageRect2.sizeDelta.x + 70), MyCrewMessageRect.anchoredPosition.y);
		if (MyCrewMessageRect2.anchoredPosition.x < -MyCrewMessageRect2.sizeDelta.x) //Repeat
			MyCrewMessageRect2.anchoredPosition = new Vector2(Mathf.Max(MyCrewMessageParent.sizeDelta.x, MyCrewMessageRect.anchoredPosition.x + MyCrewMessageRect.sizeDelta.x + 70), MyCrewMessageRect2.anchoredPosition.y);
		yield return null;
		}
	}
}

/// <summary>
/// Switches to the joined-clan view and fills it from YourCrew; the member arrays must hold at
/// least CrewMembersLimit entries.
/// </summary>
public virtual void InCrew ()
{
CrewLoadingWheel.SetActive(false);
CrewOutMenu.SetActive(false);
CrewInMenu.SetActive(true);
ChangeInCrewCategory(0);
// Stops any running ticker first, because ScrollMessage loops forever and a second copy would
// double the scroll speed.
StopCoroutine("ScrollMessage");
StartCoroutine("ScrollMessage");

//Subract piety
if (NeedToSubtractCost)
	{
	// The flag is cleared even when piety is short, so the cost is tried only once and piety never
	// goes negative here.
	NeedToSubtractCost = false;
	if (civData["piety"].owned >= CrewPietyRequirement)
		civData["piety"].owned -= CrewPietyRequirement;
	}

//Kicking
if (YourCrew.IsAdmin)
	{
	// Kicking is offered only to the admin, and only when someone other than the admin is in the
	// clan.
	if (YourCrew.Members.Length > 1)
		MyCrewKickButton.gameObject.SetActive(true);
	else
		MyCrewKickButton.gameObject.SetActive(false);
	MyCrewMottoButton.gameObject.SetActive(true);
	}
else
	{
	MyCrewKickButton.gameObject.SetActive(false);
	MyCrewMottoButton.gameObject.SetActive(false);
	}

MyCrewTag.text = YourCrew.Tag;
MyCrewName.text = YourCrew.Name;
// The prefix word is set only for English; for other languages the line begins with a space.
string Word = "";
if (Settings.Language == "English") Word = "Founded";
MyCrewDescription.text = Word + " " + YourCrew.FoundingDate.Replace("-",".").Replace("-",".");
MyCrewMembersValue.text = YourCrew.Members.Length + "/" + CrewMembersLimit;
MyCrewInviteCodeValue.text = YourCrew.InviteCode;
MyCrewIcon.sprite = CrewIcons[YourCrew.Icon];
MyCrewTrophies.text = YourCrew.Trophies.ToString();
MyCrewSkulls.text = YourCrew.Skulls.ToString();
// Bonus is members times the per-member percentage, to one decimal place; 5 members at 2.5 shows
// "+12.5%".
MyCrewProductionValue.text = "+" + (YourCrew.Members.Length * CrewBonusPercentage).ToString("F1") + "%";
MyCrewProductionFormula.text = CrewBonusPercentage + "% x " + YourCrew.Members.Length + " " + Loc.L("Members");
MyCrewShowMotto();

//Show crew member names
for (int x = 0; x < CrewMembersLimit; x++)
	{
	// Colour is reset on every pass before the overrides below, so a recycled row does not keep
	// the highlight from an earlier fill.
	MyCrewMembersNames[x].color = ResourceValueColor;
	if (x < YourCrew.Members.Length)
		{
		// The local player's row gets LordColor, while the admin's row gets the [Lord] prefix;
		// these can be different rows.
		if (YourCrew.Members[x].Name == Menus.PlayerName) MyCrewMembersNames[x].color = LordColor;
		if (YourCrew.Members[x].Name == YourCrew.AdminName)
			MyCrewMembersNames[x].text = (x+1) + ". [" + Loc.L("Lord") + "] " + YourCrew.Members[x].Name;
		else
			MyCrewMembersNames[x].text = (x+1) + ". " + YourCrew.Members[x].Name;
		{ Color col = MyCrewMembersNames[x].color; col.a = 1; MyCrewMembersNames[x].color = col; }
		// For a non-admin, the per-row kick buttons are left as they were.
		if (YourCrew.IsAdmin)
			if (YourCrew.Members[x].Name == Menus.PlayerName)
				CrewKickButtons[x].gameObject.SetActive(false);
			else
				{
				CrewKickButtons[x].gameObject.SetActive(true);
				CrewKickButtonTexts[x].text = YourCrew.Members[x].Name;
				}
		{ Color col = MyCrewMemberRows[x].color; col.a = 1; MyCrewMemberRows[x].color = col; }
		MyCrewMembersSkulls[x].text = YourCrew.Members[x].Skulls.ToString();
		MyCrewMembersTrophies[x].text = YourCrew.Members[x].Trophies.ToString();
		}
	else //Free slot
		{
		// Slots past the member count are shown at half alpha with dashes.
		if (YourCrew.IsAdmin) CrewKickButtons[x].gameObject.SetActive(false);
		{ Color col = MyCrewMemberRows[x].color; col.a = .5f; MyCrewMemberRows[x].color = col; }
		{ Color col = MyCrewMembersNames[x].color; col.a = .5f; MyCrewMembersNames[x].color = col; }
		MyCrewMembersNames[x].text = (x+1) + ".";
		MyCrewMembersSkulls[x].text = "-";
		MyCrewMembersTrophies[x].text = "-";
		}
	}
}

/////////////////

public virtual void MyCrewShowMotto () //Show unabridged motto
{
// With an empty motto the line is only "[Lord] Name"; otherwise the motto follows in quotes after
// a dash.
string closingQuote = "";
string separator = "";
if (YourCrew.Motto != "")
	{
	separator = " - \"";
	closingQuote = "\"";
	}
MyCrewMessage.text = "[" + Loc.L("Lord") + "] " + YourCrew.AdminName + separator + YourCrew.Motto + closingQuote;

//Second line
MyCrewMessage2.text = MyCrewMessage.text;
}

////////////////////

public virtual void ShowBoards(List<Crew> Crews,int YourCrewRank)
{
// Crews holds the top six in slots 0–5 and, in slots 6–8, the crews ranked just above, at and just
// below yours.
CrewLoadingWheel.SetActive(false);
CrewInMenu.SetActive(true);
CrewBoardsMenu.SetActive(true); //Turn it on

CrewBoardsConquestBanner.SetActive(false);
CrewBoardsCareerBanner.SetActive(false);
// BoardToShow 0 is the conquest (skulls) board and any other value is career (trophies); the list
// and rank are cached per board.
if (BoardToShow == 0)
	{
	LastConquestMessage = Crews;
	LastConquestRank = YourCrewRank;
	CrewBoardsConquestBanner.SetActive(true);
	CrewUpdateConquestSecondsRemaining();
	}
else
	{
	LastCareerMessage = Crews;
	LastCareerRank = YourCrewRank;
	CrewBoardsCareerBanner.SetActive(true);
	}

// Only rows up to Crews.Count are touched, and entries with a null Name hide their row.
for (int x = 0; x < Crews.Count; x++)
	if (Crews[x].Name != null)
		{
		CrewBoardsRows[x].SetActive(true);
		// Neighbour slots take their numbers from YourCrewRank; rank 20 shows 19, 20 and 21.
		if (x < 6) //Normal rows in list 1-6
			CrewBoardsNumbers[x].text = (x+1).ToString();
		else if (x == 6)
			CrewBoardsNumbers[x].text = (YourCrewRank - 1).ToString();
		else if (x == 7)
			CrewBoardsNumbers[x].text = YourCrewRank.ToString();
		else if (x == 8)
			CrewBoardsNumbers[x].text = (YourCrewRank + 1).ToString();
		CrewBoardsNames[x].text = Crews[x].Name;
		if (BoardToShow == 0)
			{
			CrewBoardsValueBoxes[x].sprite = CrewBoardsSkullsBox;
			CrewBoardsValues[x].text = Crews[x].Skulls.ToString();
			}
		else
			{
			CrewBoardsValueBoxes[x].sprite = CrewBoardsTrophiesBox;
			CrewBoardsValues[x].text = Crews[x].Trophies.ToString();
			}
		CrewBoardsTags[x].text = Crews[x].Tag;
		CrewBoardsIcons[x].sprite = CrewIcons[Crews[x].Icon];
		}
	else
		CrewBoardsRows[x].SetActive(false);
}

public virtual void CrewUpdateConquestSecondsRemaining()
{
// Splits the remaining seconds into days, hours, minutes and seconds; 90061 seconds shows "1d 1h
// 1m 1s".
var days = (int)Mathf.Floor(ConquestSecondsRemaining / 86400);
var hours = (int)Mathf.Floor((ConquestSecondsRemaining % 86400) / 3600);
var minutes = (int)Mathf.Floor(((ConquestSecondsRemaining % 86400) % 3600) / 60);
var seconds = (ConquestSecondsRemaining % 86400) % 3600 % 60;
CrewBoardsConquestEnds.text = days + "d " + hours + "h " + minutes + "m " + seconds + "s";
}

/////////////////////////

public virtual void CrewCreateReset ()
{
// Locks every field except the name and dims their titles to 0.25 alpha, so the form unlocks step
// by step as checks pass.
CrewNameApproved = false; CrewTagApproved = false;
CreateCrewName.text = "";
CreateCrewNameError.gameObject.SetActive(false);
CreateCrewTag.interactable = false;
CreateCrewTag.text = ""; { Color col = CreateCrewTagTitle.color; col.a = .25f; CreateCrewTagTitle.color = col; }
CreateCrewTagError.gameObject.SetActive(false);
CreateCrewPrivacy.interactable = false; { Color col = CreateCrewPrivacyTitle.color; col.a = .25f; CreateCrewPrivacyTitle.color = col; }
CreateCrewIcon.interactable = false; { Color col = CreateCrewIconTitle.color; col.a = .25f; CreateCrewIconTitle.color = col; }
{ Color col = CrewCreateIconTag.color; col.a = .25f; CrewCreateIconTag.color = col; }
{ Color col = CreateCrewIconImage.color; col.a = .25f; CreateCrewIconImage.color = col; }
CrewCreateButton.interactable = false; { Color col = CrewCreateButtonText.color; col.a = .25f; CrewCreateButtonText.color = col; }
CreateCrewMotto.interactable = false; { Color col = CreateCrewMottoTitle.color; col.a = .25f; CreateCrewMottoTitle.color = col; }
CrewCreateIconTag.text="";
}



public virtual void CrewCheckName ()
{
// Filters the input and then collapses pairs of spaces in a single pass; a name that is only a
// space is cleared.
CreateCrewName.text = Menu.KeyboardLetNumSpace(CreateCrewName.text);
CreateCrewName.text = CreateCrewName.text.Replace("  "," ");
if (CreateCrewName.text.Length == 1 && CreateCrewName.text == " ") CreateCrewName.text = "";
// Names shorter than 4 characters fail, which relocks the tag field and the create button.
if (CreateCrewName.text.Length < 4) //Cut off
	{
	CrewNameApproved = false;
	CreateCrewNameError.gameObject.SetActive(true);
	{ Color col = CreateCrewTagTitle.color; col.a = .5f; CreateCrewTagTitle.color = col; }
	CreateCrewTag.interactable = false;
	CrewCreateButton.interactable = false;
	{ Color col = CrewCreateButtonText.color; col.a = .25f; CrewCreateButtonText.color = col; }
	}
else //Good
	{
	CrewNameApproved = true;
	CreateCrewNameError.gameObject.SetActive(false);
	{ Color col = CreateCrewTagTitle.color; col.a = 1; CreateCrewTagTitle.color = col; }
	CreateCrewTag.interactable = true;
	}
// Rechecks the later fields, since this call may have changed the name approval.
CrewCheckBadge();
}

public virtual void CrewCheckTag ()
{
CreateCrewTag.text = Menu.KeyboardLetNumSpace(CreateCrewTag.text);
CreateCrewTag.text = CreateCrewTag.text.Replace("  "," ");
// Tags are uppercased, and a length of 3 or more passes.
CreateCrewTag.text = CreateCrewTag.text.ToUpper();
if (CreateCrewTag.text.Length == 1 && CreateCrewTag.text == " ") CreateCrewTag.text = "";
if (CreateCrewTag.text.Length < 3)
	{
	CrewTagApproved = false;
	CrewCreateButton.interactable = false;
	{ Color col = CrewCreateButtonText.color; col.a = .25f; CrewCreateButtonText.color = col; }
	CreateCrewTagError.gameObject.SetActive(true);
	}
else
	{
	CrewTagApproved = true;
	CreateCrewTagError.gameObject.SetActive(false);
	}
// The length check runs before the cut, so "ABCDE" is approved and then trimmed to "ABC"; an
// approved tag is always exactly 3 characters.
if (CreateCrewTag.text.Length > 3)
	CreateCrewTag.text = CreateCrewTag.text.Substring(0,3);
// Mirrors the tag onto the badge preview.
CrewCreateIconTag.text = CreateCrewTag.text;
CrewCheckBadge();
}

public virtual void CrewCheckBadge ()
{
// Privacy, icon and motto unlock only while both the name and the tag are approved.
if (CrewNameApproved && CrewTagApproved)
	{
	CreateCrewPrivacy.interactable = true; { Color col = CreateCrewPrivacyTitle.color; col.a = 1; CreateCrewPrivacyTitle.color = col; }
	CreateCrewIcon.interactable = true; { Color col = CreateCrewIconTitle.color; col.a = 1; CreateCrewIconTitle.color = col; }
	{ Color col = CrewCreateIconTag.color; col.a = 1; CrewCreateIconTag.color = col; }
	{ Color col = CreateCrewIconImage.color; col.a = 1; CreateCrewIconImage.color = col; }
	CreateCrewMotto.interactable = true; { Color col = CreateCrewMottoTitle.color; col.a = 1; CreateCrewMottoTitle.color = col; }
	}
else //Incomplete
	{
	CreateCrewPrivacy.interactable = false; { Color col = CreateCrewPrivacyTitle.color; col.a = .25f; CreateCrewPrivacyTitle.color = col; }
	CreateCrewIcon.interactable = false; { Color col = CreateCrewIconTitle.color; col.a = .25f; CreateCrewIconTitle.color = col; }
	{ Color col = CrewCreateIconTag.color; col.a = .25f; CrewCreateIconTag.color = col; }
	{ Color col = CreateCrewIconImage.color; col.a = .25f; CreateCrewIconImage.color = col; }
	CreateCrewMotto.interactable = false; { Color col = CreateCrewMottoTitle.color; col.a = .25f; CreateCrewMottoTitle.color = col; }
	}
}

public virtual void CrewChooseIcon ()
{
CrewChooseIconMenu.SetActive(true); //Show camp icon menu
}

public virtual void CrewChooseIconSelect (int IconIndex) //Hide camp icon menu
{
CrewCreateIconBadge.sprite = CrewIcons[IconIndex]; //Change icon if they look at more than one
CrewChooseIconMenu.SetActive(false); //Hide camp icon menu
// Stores the index used for the new clan's icon; it must be a valid index into CrewIcons.
CreateCrewIconIndex = IconIndex;
}

public virtual void CrewChooseIconHide () //Hide camp icon menu
{
CrewChooseIconMenu.SetActive(false);
}

////////////////////////

public virtual void ShowKickCrew ()
{
CrewKickMenu.SetActive(true);
}

public virtual void HideKick ()
{
CrewKickMenu.SetActive(false);
}

public virtual void CrewShowMotto ()
{
CrewMottoMenu.SetActive(true);
}

//Connect
public virtual void CrewMottoSubmit ()
{
//Send to database
var form = new WWWForm();
// The escaped motto is both sent and hashed, so the signature covers exactly the text that is
// posted.
string CrewParam = NEscapeURL(CrewMottoSubmitBox.text);
// Builds the "scra" signature from hashes of the device ID and the motto mixed with fixed strings.
var scrb = Hash(Hash("SALT_PART_1" + Settings.DeviceID + "SALT_PART_2") + "SALT_PART_3" + Hash(CrewParam + "SALT_PART_4"));
form.AddField("DeviceID", Settings.DeviceID);
form.AddField("CrewMotto", CrewParam);
form.AddField("CrewID", Saver.GetInt("CrewID").ToString());
form.AddField("scra", scrb);
// The request is started and not waited on; the view below updates at once from the local text.
var www = new WWW("http://evbebex.com/System/CivTapper/CrewMotto2.php",form);

//Refresh
CrewMottoMenu.SetActive(false);
YourCrew.Motto = CrewMottoSubmitBox.text;
MyCrewShowMotto();
}

///////////////////////

public virtual void CrewInvite (string Message)
{
//Share to different media
if (Message == "Email") //Email
	{
	var Subject = "Join my clan in " + App.Name;
	var Body = "Join my clan in " + App.Name + " with invite code " + Saver.Get("CrewInviteCode") + ". It's free!";
	// Store links are left out only on Android with the Amazon storefront, while the Amazon link
	// is always added.
	if (Application.platform != RuntimePlatform.Android || Menus.AndroidStorefront() != AndroidStorefronts.Amazon) {
		Body += "\niPhone, iPad, and iPodTouch: https://itunes.apple.com/app/id" + App.AppleID;
		Body += "\nGoogle Play: http://play.google.com/store/apps/details?id="+App.BundleID;
		}
	Body += "\nAmazon: amzn://apps/android?p="+App.BundleID+"&tag=ASSOCIATE_TAG";
	// Turns any '+' in the escaped text into %20 so the mail client shows spaces.
	Subject = NEscapeURL(Subject); Subject=Subject.Replace("+","%20");
	Body = NEscapeURL(Body); Body=Body.Replace("+","%20");
	Application.OpenURL("mailto:" + "" + "?subject=" + Subject + "&body=" + Body);
	}
else if (Message == "Text") //Text Message
	{
	// Unknown Message values fall through every branch and share nothing.
	var Body = "Join my clan in " + App.Name + " with invite code " + Saver.Get("CrewInviteCode") + ". It's free! http://evbebex.com/" + App.EvbebexURL + "/";
	Application.OpenURL("sms:?body=" + NEscapeURL(Body));
	}
else if (Message == "Tweet") //Twitter
	Menu.ShareTwitter("Join my clan in " + App.Name + " with invite code " + Saver.Get("CrewInviteCode") + ". It's free! http://evbebex.com/" + App.EvbebexURL + "/");
else if (Message == "Share") //Facebook
	{
	Menu.ShareFacebook("http://evbebex.com/" + App.EvbebexURL + "/");
	}
}

public static void SendText (string Message)
{
}
}
