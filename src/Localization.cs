/*
 * Builds lookup tables that map UI label texts, wiki names, hint ids and dialog ids to the strings
 * shown on screen, and rewrites Unity UI Text components in place when the system language is
 * Russian. Awake publishes the component through the static Instance field. Start then creates
 * every dictionary and fills each one with English values. On a Russian system it clears them and
 * refills them with Russian values, then translates the fixed screens. The public dictionaries and
 * helper methods serve other scripts, and they only work after Start has run, because the
 * dictionaries are null until then. Screen translation matches each Text's current string against
 * dictionary keys, so the keys must be exactly the texts authored in the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Only one of these components should exist, because Instance is a single static field. Each Awake
/// overwrites it, so the last one to wake is the instance other code reaches.
/// </summary>
public class Localization : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so it can be read before this object's Start. Its dictionaries stay null until
	/// Start finishes, so any lookup made earlier throws a NullReferenceException.
	/// </summary>
	public static Localization Instance;

	//Shop
	public Transform shopPnl;

	//MainMenu
	private Transform menuButtons;
	/// <summary>
	/// Holds one slot per child of the main menu's Buttons object. MenuButtons_Localization
	/// allocates a new array on every call, so nothing carries over between calls.
	/// </summary>
	private Text[]menuButtons_txt;

	/// <summary>
	/// Filled only in the Russian branch. Under any other language it stays empty, so every lookup
	/// misses and the authored English text is kept.
	/// </summary>
	private Dictionary<string, string>dict_menu;
	/// <summary>
	/// Like dict_menu, this is populated only for Russian. The English shop labels already on the
	/// panel are never replaced on other systems.
	/// </summary>
	private Dictionary<string, string>dict_shop;
	/// <summary>
	/// Filled for both languages. WikiTopPnl_Localization still reads it only on a Russian system.
	/// </summary>
	private Dictionary<string, string>dict_wikiMenu;
	/// <summary>
	/// Empty except on a Russian system. In any other language Dict_Debriefing therefore returns
	/// its argument unchanged.
	/// </summary>
	private Dictionary<string, string>dict_debriefing;
	/// <summary>
	/// Keyed by the integers 0 to 7, and both language blocks add the same indexes. Index 0 holds a
	/// label prefix rather than a hint.
	/// </summary>
	public Dictionary<int, string>dict_loadingHints;

	/// <summary>
	/// Long wiki descriptions. Creature entries use Cyrillic keys, while the character, ship and
	/// weapon entries use Latin keys. Both languages add the same key set, so one key finds the
	/// right text under either language.
	/// </summary>
	public Dictionary<string, string>dict_wikiInfo;
	/// <summary>
	/// Short wiki labels such as names, planets, abilities and ranks. In the English block the
	/// Cyrillic keys map to English names and most Latin keys map to themselves.
	/// </summary>
	public Dictionary<string, string>dict_wiki;
	/// <summary>
	/// Message and tutorial hint texts looked up by id. The Russian block also adds label keys,
	/// such as "Score" and "Freezer", that the English block lacks. These are used when the hints
	/// panel is translated.
	/// </summary>
	public Dictionary<string, string>dict_hints;
	/// <summary>
	/// Dialog lines are keyed either by "Daily_n" or by three underscore-separated numbers whose
	/// last part counts lines from 0. The short exclamations are keyed by their own English text.
	/// </summary>
	public Dictionary<string, string>dict_dialogs;
	/// <summary>
	/// Unlike dict_menu, this one has English entries, so code that reads it gets a value under any
	/// language.
	/// </summary>
	public Dictionary<string, string>dict_menu2;

	/// <summary>
	/// Keys take the form "NN_M": a zero-padded step from 00 to 14 and a line number of 0 or 1. The
	/// English and Russian blocks define the same key set.
	/// </summary>
	public Dictionary<string, string>dict_howToPlay;



	/// <summary>
	/// Unity runs every Awake before any Start, so Instance is already set when other components
	/// start. The dictionaries are only created later, in Start.
	/// </summary>
	void Awake () {
		Instance = this;
	}

	/// <summary>
	/// The order is fixed: create the dictionaries, fill them, then translate the screens that
	/// already exist in the scene.
	/// </summary>
	void Start() {
		// Every dictionary must exist before SetDictionaries runs. Its first step calls Clear on
		// each one, which would throw on a null field.
		dict_menu = new Dictionary<string, string>();
		dict_menu2 = new Dictionary<string, string>();
		dict_shop = new Dictionary<string, string>();
		dict_debriefing = new Dictionary<string, string>();
		dict_wikiMenu = new Dictionary<string, string>();
		dict_wikiInfo = new Dictionary<string, string>();
		dict_wiki = new Dictionary<string, string>();
		dict_howToPlay = new Dictionary<string, string>();
		dict_hints = new Dictionary<string, string>();
		dict_loadingHints = new Dictionary<int, string>();
		dict_dialogs = new Dictionary<string, string>();

		// Must come before TranslateAllTxt, which reads dict_menu, dict_shop, dict_hints and
		// dict_debriefing.
		SetDictionaries ();

		// Translates only the screens that exist now. Screens built later are handled by
		// MenuButtons_Localization and WikiTopPnl_Localization when other code calls them.
		TranslateAllTxt ();
	}

	/// <summary>
	/// Clears all eleven dictionaries, adds the English entries, then switches on
	/// Application.systemLanguage. Only the Russian case changes anything: it clears everything
	/// again and adds Russian values under the same keys. Dictionary.Add throws ArgumentException
	/// on a key that already exists. A duplicate key inside either block would abort Start and
	/// leave the remaining dictionaries unfilled.
	/// </summary>
	private void SetDictionaries()
	{
		// Empties every table so filling starts from nothing. Without this, a second run would
		// throw on the first Add.
		ClearDictionaries ();

		//MAIN MENU
		dict_menu2.Add ("Select", "Select");
		// Values equal their keys here, so callers can look up the same key under either language
		// and still get text.
		dict_menu2.Add ("Galaxy", "Galaxy");
		dict_menu2.Add ("Mission", "Mission");
		dict_menu2.Add ("Training_0", "Do you want to play the training missions?");
		dict_menu2.Add ("Training_1", "If you answer \"No\" you skip the 3 story missions");
		dict_menu2.Add ("Training_2", "Do you want to continue your training");
		dict_menu2.Add ("Training_3", "If you answer \"No\" you skip the rest of the training missions");

		//WIKI
		dict_wikiMenu.Add ("Collected", "Collected");
		dict_wikiMenu.Add ("Home Planet", "Home Planet");
		dict_wikiMenu.Add ("Abilities", "Abilities");
		dict_wikiMenu.Add ("Black Market Price", "Black Market Price");
		dict_wikiMenu.Add ("Rank", "Rank");

		// The English descriptions are keyed by Cyrillic creature names. The Russian block below
		// uses the same keys, so a caller never needs to change keys by language.
		dict_wikiInfo.Add ("Кусака", "Some say, a group of scientists had been trying to count the amount of teeth of this alien for 2 years. One by one they made fatal mistakes. Last one of them, who stayed alive, decided to stop the experiment.");
		dict_wikiInfo.Add ("Космопузик", "Incredibly cute, kind and very tasty creatures. Meat of Space-fatties is a main dish of any good meal.");
		dict_wikiInfo.Add ("Космокапля", "First fluid-like terminator was created after studying the properties of this alien. Right after the creation, he teleported out. Since then, he hasn’t been seen.");
		dict_wikiInfo.Add ("Космоваза", "They very like each other. In space you can find the whole planets, consisting of Space-vase. They are sometimes used as a tether.");
		dict_wikiInfo.Add ("Космоёж", "Where did this alien come from - no one knows. But everyone knows, that it’s better not to stand on their way. Incredibly angry and aggressive Space-hedgehogs are ready to fight with everything that moves.");
		dict_wikiInfo.Add ("Космофиксер", "Their world consists entirely of a stone. And they love all to be repaired. It is a pity, that their concept of \"repair\" is different from ours. They just turn everything into stone.");
		dict_wikiInfo.Add ("Космоовощ", "The biological experiment to feed the entire planet ended in a massive explosion, burying the lab along with the nearby town. Seeds of exploded \"experimental\" carrots are still found throughout the galaxy.");
		dict_wikiInfo.Add ("Надувала", "Cute, but a very dangerous alien. At first glance, he is obedient, unpretentious and extremely patient. It is even possible to keep him at home. But if he lost his patience, he can blow up anyone.");
		dict_wikiInfo.Add ("Captain", "A bold, strong, experienced, arrogant woman with unstable mentality. Once could be a prom queen. But absurdly torn dress has changed that evening and her whole life forever.");
		dict_wikiInfo.Add ("Pilot", "Once the commander of the flight crew. Now just a pilot - a loser, who has been de-ranked to the stellar scavenger as the result of several random mistakes. It's a shame, a bit sad, but someone has to get out in space and clean up the mess.");
		dict_wikiInfo.Add ("Scavenger-2387", "Someone calls it a spaceship. However, any pilot will tell you that this is a cosmic dump, where except the garbage you’ll find big hopes and dreams not destined to be realized.");
		dict_wikiInfo.Add ("Disintegrator-3000", "Very powerful stuff. Once the space scavenger En’Bda accidentally killed the commander of the enemy navy with his disintegrator. And he was the first in the whole universe, who received the title of a Great Scavenger.");

		// Cyrillic keys translate to English names, and most Latin keys map to themselves.
		// Dict_Wiki returns the key itself for any key not listed.
		dict_wiki.Add("Кусака", "Nipper");
		dict_wiki.Add("Crytony", "Crytony");
		dict_wiki.Add("Unknown", "Unknown");
		dict_wiki.Add("Космопузик", "Star-fattie");
		dict_wiki.Add("Gastrit", "Gastrit");
		dict_wiki.Add("No abilities", "No abilities");
		dict_wiki.Add("Космокапля", "Space-drops");
		dict_wiki.Add("Tieksaran", "Tieksaran");
		dict_wiki.Add("Teleportation", "Teleportation");
		dict_wiki.Add("Космоваза", "Space-vase");
		dict_wiki.Add("Charmon", "Charmon");
		dict_wiki.Add("Velcro", "Velcro");
		dict_wiki.Add("Космоёж", "Space-hedgehog");
		dict_wiki.Add("Fighter", "Fighter");
		dict_wiki.Add("Надувала", "Blower");
		dict_wiki.Add("Pluvalor", "Pluvalor");
		dict_wiki.Add("Enlarger", "Enlarger");
		dict_wiki.Add("Космофиксер", "Space-fixer");
		dict_wiki.Add("Stonewill", "Stonewill");
		dict_wiki.Add("Petrify", "Petrify");
		dict_wiki.Add("Космоовощ", "Cosmogreen");
		dict_wiki.Add("Earth", "Earth");
		dict_wiki.Add("Fast Grower", "Fast Grower");
		dict_wiki.Add("Captain", "Commander");
		dict_wiki.Add("Boss", "Boss");
		dict_wiki.Add("General", "General");
		dict_wiki.Add("Pilot", "Pilot");
		dict_wiki.Add("Venus", "Venus");
		dict_wiki.Add("Scavenger", "Scavenger");
		dict_wiki.Add("Scavenger-2387", "Scavenger-2387");
		dict_wiki.Add("Disintegrator-3000", "Disintegrator-3000");

		// Keyed by event names. The "n_m" keys are tutorial hint ids, and the Russian block
		// defines all of the same ids.
		dict_hints.Add ("ConnectionFailed", "Please check your Internet Connection and try again");
		dict_hints.Add ("PurchaseFailed", "Purchase Failed");
		dict_hints.Add ("PurchaseSucceded", "Thanks for the purchase");
		dict_hints.Add ("LogInFailed", "Log In Failed");
		dict_hints.Add ("NotReady", "It is not ready yet. Please wait for the next releases");
		dict_hints.Add ("Pyramid", "Collect as much points as possible in order to get on the high score board. \nIf you want to finish the mission and save collected points – push the bottom button.");
		dict_hints.Add ("0_0", "Tap and drag the monster you need in order to pull it to the platform.");
		dict_hints.Add ("0_1", "Break asteroids, collect stardust. When you reach a desired amount, you can use the freezer.");
		dict_hints.Add ("0_2", "Meteorite can break ice cubes, covering them with asteroids or other garbage can save them.");
		dict_hints.Add ("1_0", "You can always buy bonuses in the shop. Or get them by completing a daily mission.");

		// Index 0 is the label that goes before a hint. Indexes 1 to 7 hold the hint bodies.
		dict_loadingHints.Add (0, "Hint: ");
		dict_loadingHints.Add (1, "You can freeze a several aliens, if you gather them together");
		dict_loadingHints.Add (2, "In the settings you can turn game hints on or off");
		dict_loadingHints.Add (3, "You should freeze a hedgehog immediately");
		dict_loadingHints.Add (4, "Break asteroids to get space dust for freezing");
		dict_loadingHints.Add (5, "Defend your ice cubes from meteorite, cover them with aliens or asteroids");
		dict_loadingHints.Add (6, "Complete daily mission and get a several bonuses");
		dict_loadingHints.Add (7, "Complete missions with advanced difficulty and raise the score you earn by 2 or 3 times");

		//HowToPlay 
		dict_howToPlay.Add ("00_0", "The goal is to collect the aliens");
		// Strings may contain "\n" line breaks, which the UI Text renders as new lines.
		dict_howToPlay.Add ("00_1", "The amount of each alien you have already and you need to are shown here");
		dict_howToPlay.Add ("01_0", "It is time for the mission");
		dict_howToPlay.Add ("01_1", "You should collect all necessary aliens before time is up");
		dict_howToPlay.Add ("02_0", "Tap on a distant alien flying and pull him to your ship");
		dict_howToPlay.Add ("02_1", "If the alien fly off the screen, \nit would be subtracted from the number collected");
		dict_howToPlay.Add ("03_0", "To collect a lot of aliens, freeze them into ice cubes");
		dict_howToPlay.Add ("03_1","");
		dict_howToPlay.Add ("04_0", "Break an asteroids to get a stardust for the freezer");
		dict_howToPlay.Add ("04_1","The higher the difficulty level, the more you need to break an asteroids for the freezer");
		dict_howToPlay.Add ("05_0", "When the freezer is ready press the freezing button, and then at an alien, you want to freeze");
		dict_howToPlay.Add ("05_1","");
		dict_howToPlay.Add ("06_0", "Try to freeze several aliens");
		dict_howToPlay.Add ("06_1","Each alien, which touches the selected one for freezing, will be frozen too");
		dict_howToPlay.Add ("07_0", "Some aliens have the abilities");
		dict_howToPlay.Add ("07_1","You can learn more about it on Monstroclopedia");
		dict_howToPlay.Add ("08_0", "To use \"Destruct Asteroids\" bonus, tap on the red button");
		dict_howToPlay.Add ("08_1","All the asteroids on the screen will be destructed, and the Freezer - ready to use");
		dict_howToPlay.Add ("09_0", "To use \"Shrinker\" bonus, tap on the green button");
		dict_howToPlay.Add ("09_1", "Then drag the target on the ice cubes or aliens you want to shrink");
		dict_howToPlay.Add ("10_0", "To use \"Time dilation\" bonus, tap on the yellow button");
		dict_howToPlay.Add ("10_1", "With this bonus you can break a few asteroids or save the falling pyramid in a very short period of time");
		dict_howToPlay.Add ("11_0", "Meteorite can break ice cubes");
		dict_howToPlay.Add ("11_1", "Protect them with asteroids or other aliens");
		dict_howToPlay.Add ("12_0", "You can complete Daily mission only once per day");
		dict_howToPlay.Add ("12_1", "Complete Daily mission and get a several bonuses");
		dict_howToPlay.Add ("13_0", "In the \"Pyramid\" mode time is not limited");
		dict_howToPlay.Add ("13_1", "If you want to finish the mission and save collected points – push the bottom button");
		dict_howToPlay.Add ("14_0", "You can buy some bonuses in the shop for your overall score");
		dict_howToPlay.Add ("14_1", "Complete missions with advanced difficulty and raise the score you earn by 2 or 3 times");

		// Values carry leading spaces, and both language blocks pad them the same way. New
		// exclamations should follow the same padding to line up with the existing ones.
		dict_dialogs.Add ("Yeap!", "       Yeap!");
		dict_dialogs.Add ("Ghrrrrr...", "       Ghrrrrr...");
		dict_dialogs.Add ("Uh...", "       Uh...");
		dict_dialogs.Add ("Yeeaah!!!", "       Yeeaah!!!");

		dict_dialogs.Add ("Daily_0", "There is a chance to make some extra cash. If you manage to complete the assignment – you will get a full complement of bonuses."); 
		dict_dialogs.Add ("Daily_1", "Great job!!!"); 
		dict_dialogs.Add ("Daily_2", "I have already given the directions to add a couple of shrinkers with freezers onto your vessel. Keep it up!"); 

		// The last number counts lines in order from 0, for example "0_2_0" up to "0_2_6". The
		// Russian block defines the same ids.
		dict_dialogs.Add ("0_0_0", "A newbie? Hey there! I am the commander of the 3rd star division and am now your leader. Looks like you’ve made a mess, since they de-ranked you to stellar scavengers. He-he-he..."); 
		dict_dialogs.Add ("0_0_1", "Alright, don’t get angry. Let’s restore your reputation. Now we are heading to intergalactic station. There is one deal over there."); 
		dict_dialogs.Add ("0_0_2", "In the meantime you should catch me some Space-fatties. Will make some kebab... Mmm..."); 

		dict_dialogs.Add ("0_1_0", "You've managed it quite well. Maybe in ten years we will see you at the helm of an interstellar space shuttle again. He-he-he..."); 
		dict_dialogs.Add ("0_1_1", "You are not talkative as I see.  That’s good. My husband will have a milestone birthday soon. And I want to give him a necklace made of Nipper’s teeth as a gift."); 
		dict_dialogs.Add ("0_1_2", "Collect some of them. Indeed keep in mind they will not all fit in your vessel. Use a freezer."); 

		dict_dialogs.Add ("0_2_0", "Well done. My husband loved the necklace very much. For your commitment I will give you 1 asteroid destructor as a gift. And will add you extra days off."); 
		dict_dialogs.Add ("0_2_1", "Let’s say one in each 25 years. Deal? He-he-he..."); 
		dict_dialogs.Add ("0_2_2", "Belay \"ghrrr\" there! We’ve almost reached the station, but for the intergalactic flight we will need some space-hedgehogs."); 
		dict_dialogs.Add ("0_2_3", "They have so much energy, that 2 hedgehogs would be enough to get to Alfa Centauri.");
		dict_dialogs.Add ("0_2_4", "We will pass by a tough area. Lots of asteroids, and moreover we might collide with a meteorite. Take care of the collected Space-hedgehogs.");
		dict_dialogs.Add ("0_2_5", "Here we are at the intergalactic station. Now on to Alfa Centauri. We have a lot of new work orders. And I will need your skills.");
		dict_dialogs.Add ("0_2_6", "Now have a rest. Do you handle intergalactic flights well? Take a lollypop and a sickness bag for your work. They will come useful. He-he-he...");

		dict_dialogs.Add ("1_0_0", "Here we are at the place. We are heading to the planet Talos-2. And our first order is – space-vases.");
		dict_dialogs.Add ("1_0_1", "It is easy to collect them. They literally stick to each other. But their price is not high. So catch them as much as you can.");
		dict_dialogs.Add ("1_0_2", "Do not worry. You can handle it. But...if you do not, I will only fire you and downgrade your rank again. He-he-he...");
		 
		dict_dialogs.Add ("1_1_0", "Urgent order. We need drops!");
		dict_dialogs.Add ("1_1_1", "Space-drops! They are not dangerous, but they are able to teleport. Do not let them scatter...or melt down...");
		dict_dialogs.Add ("1_1_2", "Can’t collect in outer space, there is another place to find them. Some say, they can be found on the planet of galactic wastes.");
		dict_dialogs.Add ("1_1_3", "Dig into the whole planet of garbage! Aren’t you living the dream? He-he-he...");

		dict_dialogs.Add ("1_2_0", "Our vessel is falling apart! It needs an urgent repair. And for that we need space-fixers.");
		dict_dialogs.Add ("1_2_1", "Be careful, do not touch them. They can fix you up.");
		dict_dialogs.Add ("1_2_2", "Fix you up into a garbage monster waiting to be recycled. He-he-he...");

		dict_dialogs.Add ("1_3_0", "Hmm... Ahead is the planet Dealers Heaven, and we have nothing to sell. Fill in the cargo compartment!");
		dict_dialogs.Add ("1_3_1", "Use the shrinker. We need a lot of aliens. If you can’t, you will have to find another job.");
		dict_dialogs.Add ("1_3_2", "How do you like this story – \"Space scavenger became a scavenger on the Dealers Heaven market\"? He-he-he...");

		dict_dialogs.Add ("1_4_0", "The Emperor announced this year - the year of the farmer. Vegetable prices soared incredibly. You and I have something to do.");
		dict_dialogs.Add ("1_4_1", "No, my friend, we won’t grow vegetables. We will collect them.");
		dict_dialogs.Add ("1_4_2", "Learn how to freeze Cosmogreens in time, and we’ll get rich.");
		dict_dialogs.Add ("1_4_3", "Well, not us, but only me. Isn’t it what you wanted? He-he-he...");

		dict_dialogs.Add ("1_5_0", "We need to raise some money. I am running out of choсolate...");
		dict_dialogs.Add ("1_5_1", "Well, I mean a fuel; we are running out of fuel. We will complete one small order and then fly further. Moreover, a couple of shrinkers for you won’t hurt.");

		
		dict_dialogs.Add ("1_6_0", "My friend! It seems like you are not exactly fond of me!");
		dict_dialogs.Add ("1_6_1", "Svetka’s...umm...commander of the 6th division’s scavenger collected garbage for 3000 yesterday! And you? What are you doing for me?");
		dict_dialogs.Add ("1_6_2", "There are no \"uh...\" about it. Go and get a desired amount. Otherwise I will get upset and you will never see a higher rank. Do you understand?");
		
		dict_dialogs.Add ("1_7_0", "Well, I think you're ready to get the rank of a scavenger - \"A-bit-better-then-a-regular-scavenger\". He-he-he...");
		dict_dialogs.Add ("1_7_1", "I have already invited my friends to celebrate this event. And we will be very glad, if you invite yours.");
		dict_dialogs.Add ("1_7_2", "Of course, I mean a well-rounded, sweetheart, puffy... Space-fatties. And hurry up, time is short.");
		
		dict_dialogs.Add ("1_8_0", "Tremble! We'll be able to initiate new great discoveries!");
		dict_dialogs.Add ("1_8_1", "In the area have been seen rarely exist monsters - blowers. The scientists are likely to shell out for them.");
		dict_dialogs.Add ("1_8_2", "Collect them as many as possible. But be careful. If you get a blower’s spit, you'll have to be outer space rest of the way. You just won’t squeeze yourself through the ship's entrance. He-he-he...");
		
		dict_dialogs.Add ("1_9_0", "Well, that's the last frontier before the hyper leap into a new galaxy - planet Tyr-Tyr. And as you probably already know, hyper leaps are very expensive.");
		dict_dialogs.Add ("1_9_1", "But there is no way back. And I'm sure you can help me collect the necessary sum.");
		dict_dialogs.Add ("1_9_2", "Of course, at the very least I could sell you on Tyr-Tyr. The scavengers are highly prized there and it would be more than enough, but...");
		dict_dialogs.Add ("1_9_3", "I really got used to you, and it might sound weird - I will miss you. Therefore, if you certainly don’t mind, I would like to continue to surf the cosmos with you.");
		dict_dialogs.Add ("1_9_4", "Wait a second. Let me count all our savings, seems like...");
		dict_dialogs.Add ("1_9_5", "Yes! Yes! Yes! You rock! You’ve done it. We're going to Gliese 581.");
		dict_dialogs.Add ("1_9_6", "New adventures, new monsters and... As soon as we get the destination, I'll give you a gift!");
		dict_dialogs.Add ("1_9_7", "I'll give you a new trough... Uh... I mean a new ship for garbage collection. You will have to collect it for a looong time. He-he-he...");

		// The default case comes first and only breaks, so every language except Russian keeps the
		// English entries added above.
		switch (Application.systemLanguage){
		default:
			break;
		case SystemLanguage.Russian:
			// Required before any Russian Add. For example, dict_menu2 already holds "Select" from
			// the English block, so adding "Select" again would throw ArgumentException.
			ClearDictionaries ();

			//MAIN MENU
			dict_menu.Add ("Play", "Играть");
			// Keys must match the English text on the scene's Text components character for
			// character, including embedded "\n", as in "Developed\nby". Otherwise TranslateTxt
			// finds no match and leaves the label as it is.
			dict_menu.Add ("Shop", "Магазин");
			dict_menu.Add ("Settings", "Настройки");
			dict_menu.Add ("About Us", "О нас");
			dict_menu.Add ("Monstroclopedia", "Монстроклопедия");
			dict_menu.Add ("How To Play", "Как играть");
			dict_menu.Add ("Close", "Закрыть");
			dict_menu.Add ("Leaderboards", "Таблица рекордов");
			dict_menu.Add ("Rate Us", "Оценить Нас");
			dict_menu.Add ("Exit", "Выход");

			//PAUSE SCREEN
			dict_menu.Add ("Main Menu", "Главное меню");
			dict_menu.Add ("Restart Level", "Начать заново");
			dict_menu.Add ("Sounds", "Звуки");
			dict_menu.Add ("Music", "Музыка");
			dict_menu.Add ("Turn off hints", "Выключить подсказки");
			dict_menu.Add ("Exit?", "Выйти?");
			dict_menu.Add ("Stay!", "Остаться!");
			dict_menu.Add ("Get More Bonuses...", "Больше бонусов...");
			dict_menu.Add ("tap here", "жми сюда");

			//LOADING SCREEN
			dict_menu.Add ("Select mode", "Выбери режим игры");

			//MODES
			dict_menu.Add ("Recruit", "Новичок");
			dict_menu.Add ("Hardened", "Крутой");
			dict_menu.Add ("Veteran", "Ветеран");
			dict_menu.Add ("Campaign", "Кампания");
			dict_menu.Add ("Pyramid", "Пирамида");
			dict_menu.Add ("Daily", "Ежедневка");
			dict_menu.Add ("Training", "Обучение");

			//LOGO SCREEN
			dict_menu.Add ("TAP THE SCREEN", "НАЖМИ НА ЭКРАН");

			//ABOUT US
			dict_menu.Add ("Developed\nby", "Разработчики");
			dict_menu.Add ("Special thanks", "Отдельное спасибо");
			dict_menu.Add ("for help with Logo and Design to", "за помощь с Лого и Дизайном");
			dict_menu.Add ("for help with English translation to", "за помощь с переводом на Английский");

			// Maps to the same string. Translating such a label twice is therefore harmless.
			dict_menu.Add ("OK", "OK");
			dict_menu.Add ("YES", "ДА");
			dict_menu.Add ("NO", "НЕТ");
			dict_menu.Add ("SELECT SKILL", "ВЫБЕРИ СЛОЖНОСТЬ");

			//MAIN MENU
			dict_menu2.Add ("Select", "Выбери");
			// Same keys as the English dict_menu2 entries, so readers of this table get Russian
			// under the same keys.
			dict_menu2.Add ("Galaxy", "Галактику");
			dict_menu2.Add ("Mission", "Миссию");
			dict_menu2.Add ("Training_0", "Вы хотите пройти обучающие миссии?");
			dict_menu2.Add ("Training_1", "При ответе \"Нет\" вы пропустите 3 сюжетные тренировочные миссии");
			dict_menu2.Add ("Training_2", "Вы хотите продолжить обучение?");
			dict_menu2.Add ("Training_3", "При ответе \"Нет\" вы пропустите остальные сюжетные тренировочные миссии");

			//SHOP
			dict_shop.Add ("ADS Removal", "Убрать Рекламу");
			// Keys are the English labels under shopPnl, which TranslateAllTxt scans two levels
			// deep. A label nested deeper than that is not reached, even if its key is listed
			// here.
			dict_shop.Add ("Removes those ADS forever", "Навсегда убирает рекламные банеры");
			dict_shop.Add ("X2 Score Doubler", "Х2 Множитель Очков");
			dict_shop.Add ("Doubles the amount of score you earn", "Удваивает количество заработанных очков");
			dict_shop.Add ("Open All Missions", "Открыть Все Миссии");
			dict_shop.Add ("Open all missions in available galaxies", "Открыть все миссии в доступных галактиках");
			dict_shop.Add ("Buy Soundtrack", "Купить Саундтрек");
			dict_shop.Add ("Get this music to your library", "Получить эту музыку в вашу библиотеку");
			dict_shop.Add ("Thank Us", "Поблагодарить Нас");
			dict_shop.Add ("Make the gift to Father&Son", "Сделать подарок Brightfold Studio");
			dict_shop.Add ("Score", "Очки");

			//DEBRIEFING
			dict_debriefing.Add ("YOUR\nRESULTS", "ТВОИ\nРЕЗУЛЬТАТЫ");
			// Reached in two ways: through TranslateTxt on the mission-complete panel and the
			// "almost done" object, and through Dict_Debriefing for strings other code passes in.
			dict_debriefing.Add ("MISSION COMPLETE", "МИССИЯ ВЫПОЛНЕНА");
			dict_debriefing.Add ("MISSION FAILED", "МИССИЯ ПРОВАЛЕНА");
			dict_debriefing.Add ("SCORE", "ОЧКИ");
			dict_debriefing.Add ("COLLECTED ALIENS", "СОБРАНО ПРИШЕЛЬЦЕВ");
			dict_debriefing.Add ("ICE CUBES CREATED", "СОЗДАНО ЛЕДЯНЫХ КУБОВ");
			dict_debriefing.Add ("ELAPSED TIME", "ЗАТРАЧЕННОЕ ВРЕМЯ");
			dict_debriefing.Add ("Time Is Up", "Время Вышло");
			// The same key also appears in dict_menu. The two tables are separate, so the key does
			// not collide.
			dict_debriefing.Add ("TAP THE SCREEN", "НАЖМИ НА ЭКРАН");
			dict_debriefing.Add ("ALMOST DONE", "ОСТАЛОСЬ");
			dict_debriefing.Add ("sec.", "сек.");
			dict_debriefing.Add ("for\nadditional\ndifficulty", "за\nдополнительную\nсложность");

			//WIKI
			dict_wikiMenu.Add ("Collected", "Собрано");
			// Translated only when WikiTopPnl_Localization is given the top panel, searching two
			// levels deep.
			dict_wikiMenu.Add ("Home Planet", "Родная Планета");
			dict_wikiMenu.Add ("Abilities", "Способности");
			dict_wikiMenu.Add ("Black Market Price", "Цена на Черном Рынке");
			dict_wikiMenu.Add ("Rank", "Звание");

			// Same key set as the English descriptions, so any key looked up under English also
			// resolves here.
			dict_wikiInfo.Add ("Кусака", "Говорят, одна команда ученых два года пыталась сосчитать количество зубов этого пришельца. Один за другим они совершали фатальные ошибки. Последний из них, оставшийся в живых, решил остановить эксперимент.");
			dict_wikiInfo.Add ("Космопузик", "Невероятно милые, добрые и ну очень вкусные существа. Мясо космопузика -  главное блюдо любого хорошего застолья.");
			dict_wikiInfo.Add ("Космокапля", "Первый жидкообразный робот-терминатор был создан после изучения свойств этого пришельца. Сразу после создания он телепортировался. С тех пор его никто не видел.");
			dict_wikiInfo.Add ("Космоваза", "Очень любят друг друга. В космосе можно найти целые планеты, состоящие из космоваз. Их  иногда используют в качестве троса.");
			dict_wikiInfo.Add ("Космоёж", "Откуда появился этот пришелец - не знает никто. Но всем точно ясно, что с ним лучше не связываться. Невероятно злые и агрессивные космоежи готовы драться со всем, что движется.");
			dict_wikiInfo.Add ("Космофиксер", "Их мир целиком состоит из камня. И они обожают все чинить. Жаль, что их понятие \"чинить\" отличается от нашего. Они просто все превращают в камень.");
			dict_wikiInfo.Add ("Космоовощ", "Биологический эксперимент с целью накормить всю планету окончился мощнейшим взрывом, похоронившем лабораторию вместе с близлежащим городом. Семена взорвавшейся \"подопытной\" морковки до сих пор находят по всей галактике.");
			dict_wikiInfo.Add ("Надувала", "Симпатичный, но очень опасный зверек. На первый взгляд он послушный, неприхотливый и невероятно терпеливый. Его даже можно содержать в домашних условиях. Но если у него лопнет терпение, то он может лопнуть кого угодно.");
			dict_wikiInfo.Add ("Captain", "Смелая,  решительная, опытная, высокомерная женщина с неустойчивой психикой. Когда-то могла стать королевой выпускного вечера . Но нелепым образом порванное платье изменило и этот вечер и в целом всю ее жизнь навсегда.");
			dict_wikiInfo.Add ("Pilot", "Некогда командир летной бригады. А теперь просто пилот - неудачник, которого после случайных ошибок низвели до звездного мусорщика. Обидно, печально, но кто-то же должен убираться в космосе.");
			dict_wikiInfo.Add ("Scavenger-2387", "Некоторые называют это космическим кораблем. Но любой пилот скажет, что это космическая свалка, куда кроме мусора попадают большие надежды и мечты, которым уже не суждено сбыться.");
			dict_wikiInfo.Add ("Disintegrator-3000", "Очень мощная штука. Однажды космический мусорщик Эн'Бда случайно убил командира вражеского военного флота своим дезинтегратором. И первым получил звание Великого Мусорщика во вселенной.");

			// Cyrillic creature keys map to themselves here, while Latin keys get Russian names.
			// Dict_Wiki still falls back to the key for anything missing.
			dict_wiki.Add("Кусака", "Кусака");
			dict_wiki.Add("Crytony", "Критоний");
			dict_wiki.Add("Unknown", "Неизвестно");
			dict_wiki.Add("Космопузик", "Космопузик");
			dict_wiki.Add("Gastrit", "Гастрит");
			dict_wiki.Add("No abilities", "Не обнаружены");
			dict_wiki.Add("Космокапля", "Космокапля");
			dict_wiki.Add("Tieksaran", "Тьексаран");
			dict_wiki.Add("Teleportation", "Телепортация");
			dict_wiki.Add("Космоваза", "Космоваза");
			dict_wiki.Add("Charmon", "Чармон");
			dict_wiki.Add("Velcro", "Липучка");
			dict_wiki.Add("Космоёж", "Космоёж");
			dict_wiki.Add("Fighter", "Боец");
			dict_wiki.Add("Надувала", "Надувала");
			dict_wiki.Add("Pluvalor", "Плювалор");
			dict_wiki.Add("Enlarger", "Увеличитель");
			dict_wiki.Add("Космофиксер", "Космофиксер");
			dict_wiki.Add("Stonewill", "Стоунвилл");
			dict_wiki.Add("Petrify", "Превращает в камень");
			dict_wiki.Add("Космоовощ", "Космоовощ");
			dict_wiki.Add("Earth", "Земля");
			dict_wiki.Add("Fast Grower", "Быстрорастущий");
			dict_wiki.Add("Captain", "Капитан");
			dict_wiki.Add("Boss", "Босс");
			dict_wiki.Add("General", "Генерал");
			dict_wiki.Add("Pilot", "Пилот");
			dict_wiki.Add("Venus", "Венус");
			dict_wiki.Add("Scavenger", "Мусорщик");
			dict_wiki.Add("Scavenger-2387", "Мусорщик-2387");
			dict_wiki.Add("Disintegrator-3000", "Дезинтегратор-3000");

			//Hints
			dict_hints.Add ("ConnectionFailed", "Проверь подключение к интернету и попробуй еще раз");
			dict_hints.Add ("PurchaseFailed", "Покупка не удалась");
			dict_hints.Add ("PurchaseSucceded", "Спасибо за покупку");
			dict_hints.Add ("LogInFailed", "Вход не удался");
			dict_hints.Add ("NotReady", "Еще не готово. Ожидайте в следующих обновлениях");
			dict_hints.Add ("Pyramid", "Набери как можно больше очков, чтобы попасть в таблицу рекордов.\nЕсли хочешь закончить миссию и сохранить набранные очки - жми кнопку внизу.");
			dict_hints.Add ("0_0", "Жми на нужного тебе монстра, чтобы притянуть его поближе. Затем затаскивай его на платформу.");
			dict_hints.Add ("0_1", "Ломай астероиды,  собирай звёздную пыль. Когда наберешь достаточное количество, сможешь использовать заморозку.");
			dict_hints.Add ("0_2", "Метеорит  может разломать ледяные кубы. Их можно спасти, закрыв астероидами или другим мусором.");
			dict_hints.Add ("1_0", "Бонусы ты всегда сможешь приобрести в магазине. Или получить, выполнив ежедневное задание.");

			// Keeps the same indexes 0 to 7 as the English block, with index 0 again the prefix
			// label.
			dict_loadingHints.Add (0, "Подсказка: ");
			dict_loadingHints.Add (1, "Можно заморозить сразу несколько пришельцев, если их собрать вместе");
			dict_loadingHints.Add (2, "Игровые подсказки можно всегда включить или выключить в настройках");
			dict_loadingHints.Add (3, "Космоежа лучше сразу заморозить");
			dict_loadingHints.Add (4, "Разбивай астероиды, чтобы получить звездную пыль для заморозки");
			dict_loadingHints.Add (5, "Ледяные кубы можно защитить от метеорита, закрыв их пришельцами или астероидами");
			dict_loadingHints.Add (6, "Выполнение ежедневной миссии гарантированно дает набор бонусов");
			dict_loadingHints.Add (7, "Прохождение миссий на повышенной сложности увеличит набранные очки в 2 или 3 раза");

			//How To Play
			dict_hints.Add ("Score", "Очки");
			// These label keys exist only in the Russian block. Under English the hints panel
			// keeps its authored text, because the panel is translated only on Russian systems.
			dict_hints.Add ("End mission and Record your score", "Завершить миссию и Сохранить набранные очки");
			dict_hints.Add ("Mission Goals", "Цели Миссии");
			dict_hints.Add ("Freezer", "Заморозка");
			dict_hints.Add ("Destruct Asteroids", "Уничтожитель астероидов");
			dict_hints.Add ("Time to target planet", "Сколько времени осталось до цели");
			dict_hints.Add ("Shrinker", "Уменьшитель");
			dict_hints.Add ("Time dilation", "Замедление времени");
			dict_hints.Add ("Click on aliens to freeze them", "Жми на пришельцев, чтобы их заморозить");
			dict_hints.Add ("Hurry up !!!", "Поторопись !!!");

			// Same "NN_M" keys as the English block, so a caller building keys from step and line
			// numbers works under both languages.
			dict_howToPlay.Add ("00_0", "Цель миссии - собрать инопланетян");
			dict_howToPlay.Add ("00_1", "Здесь показано сколько пришельцев уже собрано\nи сколько всего нужно собрать");
			dict_howToPlay.Add ("01_0", "Это время миссии");
			dict_howToPlay.Add ("01_1", "Нужно успеть собрать всех необходимых пришельцев до того, как кончится отведенное время");
			dict_howToPlay.Add ("02_0", "Жми на пролетающего вдалеке пришельца\nи тяни его на свой корабль");
			dict_howToPlay.Add ("02_1", "Если пришелец вылетит с экрана,\nон вычтется из числа собранных");
			dict_howToPlay.Add ("03_0", "Чтобы собрать много пришельцев, замораживай их в ледяные кубы");
			dict_howToPlay.Add ("03_1","");
			dict_howToPlay.Add ("04_0", "Ломай астероиды, чтобы получить звездную пыль для заморозки");
			dict_howToPlay.Add ("04_1","Чем выше уровень сложности, тем больше нужно разломать астероидов для одного заряда заморозки");
			dict_howToPlay.Add ("05_0", "Когда заморозка будет готова, жми на кнопку заморозки, а затем на пришельца, которого хочешь заморозить");
			dict_howToPlay.Add ("05_1","");
			dict_howToPlay.Add ("06_0", "Старайся заморозить сразу несколько пришельцев");
			dict_howToPlay.Add ("06_1","Вместе с выбранным пришельцем для заморозки, замораживаются и все те, кто с ним соприкасается");
			dict_howToPlay.Add ("07_0", "У некоторых пришельцев есть способности");
			dict_howToPlay.Add ("07_1","Подробнее о них можно узнать в Монстроклопедии");
			dict_howToPlay.Add ("08_0", "Чтобы использовать бонус \"уничтожитель астероидов\", жми на красную кнопку");
			dict_howToPlay.Add ("08_1","Все астероиды на экране будут уничтожены, а Заморозка - готова к использованию");
			dict_howToPlay.Add ("09_0", "Чтобы использовать бонус \"уменьшитель\", жми на зелёную кнопку");
			dict_howToPlay.Add ("09_1", "Затем перетяни мишень на тех пришельцев или кубы, которые хочешь уменьшить");
			dict_howToPlay.Add ("10_0", "Чтобы использовать бонус \"замедление времени\", жми на желтую кнопку");
			dict_howToPlay.Add ("10_1", "При использовании этого бонуса можно за очень короткий срок разломать несколько астероидов или спасти падающую пирамиду");
			dict_howToPlay.Add ("11_0", "Метеорит может разломать ледяные кубы");
			dict_howToPlay.Add ("11_1", "Защищай их при помощи астероидов или других инопланетян");
			dict_howToPlay.Add ("12_0", "Ежедневную миссию можно выполнить лишь один раз за день");
			dict_howToPlay.Add ("12_1", "Выполнение ежедневной миссии гарантированно дает набор бонусов");
			dict_howToPlay.Add ("13_0", "В режиме игры \"Пирамида\" время не ограничено");
			dict_howToPlay.Add ("13_1", "Если хочешь закончить миссию и сохранить набранные очки - жми кнопку внизу");
			dict_howToPlay.Add ("14_0", "Накопленные очки можно потратить на покупку бонусов в магазине");
			dict_howToPlay.Add ("14_1", "Прохождение миссий на повышенной сложности увеличит набранные очки в 2 или 3 раза");

			//Dialogs
			dict_dialogs.Add ("Yeap!", "       Йап!");
			// Same leading padding as the English values.
			dict_dialogs.Add ("Ghrrrrr...", "       Гхррррр...");
			dict_dialogs.Add ("Uh...", "       Эээ...");
			dict_dialogs.Add ("Yeeaah!!!", "       Ыыыы!!!");
			dict_dialogs.Add ("Daily_0", "Есть шанс неплохо подзаработать. Если справишься с заданием - получишь целый ящик бонусов."); 
			dict_dialogs.Add ("Daily_1", "Отличная работа!!!"); 
			dict_dialogs.Add ("Daily_2", "Я уже дала указания добавить на твою посудину парочку уменьшителей с замораживателями. Так держать!"); 

			// Same ids as the English dialogs, so code that picks lines by id does not depend on
			// the language.
			dict_dialogs.Add ("0_0_0", "Новенький? Привет. Я командир 3й звездной дивизии и теперь твой начальник. Видать натворил ты дел, раз тебя перевели в звездные мусорщики. Хе-хе-хе....");
			dict_dialogs.Add ("0_0_1", "Ладно, не кипятись. Давай восстанавливать твою репутацию. Сейчас мы направляемся к межгалактической станции. Есть там одно дельце.");
			dict_dialogs.Add ("0_0_2", "А ты пока по пути отлови-ка мне немного Космопузиков. Шашлычков замутим...Мммм...");

			dict_dialogs.Add ("0_1_0", "Ты неплохо справился.  Лет через десять может снова увидим тебя за штурвалом межзвездного челнока Хе-хе-хе...");
			dict_dialogs.Add ("0_1_1", "А ты не многословен, как я посмотрю. Это хорошо. У моего мужа скоро юбилей. Хочу ему подарить ожерелье из зубов Кусаки.");
			dict_dialogs.Add ("0_1_2", "Собери - ка мне их несколько штук. Да учти, все они на твою посудину не поместятся. Пользуйся заморозкой." );

			dict_dialogs.Add ("0_2_0", "Молодец. Ожерелье мужу очень понравилось. За твое усердие я подарю тебе 1 Уничтожитель астероидов. И добавляю тебе дополнительные выходные дни...");
			dict_dialogs.Add ("0_2_1", "Скажем по одному дню в 25 лет. Идет? Хе-хе-хе...");
			dict_dialogs.Add ("0_2_2", "Отставить грр. Мы почти добрались до станции. Но для межгалактического перелёта нам понадобятся Космоежи.");
			dict_dialogs.Add ("0_2_3", "У них столько шила в зад... эмм... столько энергии, что даже двух ежей хватит, чтобы добраться до Альфа Центавры.");
			dict_dialogs.Add ("0_2_4", "Будем  пролетать крутой райончик. Куча астероидов, да ещё можно нарваться на метеорит. Береги собранных космоежей.");
			dict_dialogs.Add ("0_2_5", "Ну вот мы и на межгалактической станции. Теперь на Альфа Центавру. У нас много новых заказов. И мне пригодятся твои способности.");
			dict_dialogs.Add ("0_2_6", "А теперь отдыхай. Межгалактические полёты хорошо переносишь? Держи за свои труды леденец и пакетик, пригодятся. Хе-хе-хе...");

			dict_dialogs.Add ("1_0_0", "Вот мы и на месте. Направляемся к планете Талос-2. И наш первый заказ - Космовазы.");
			dict_dialogs.Add ("1_0_1", "Собирать их очень просто. Они буквально липнут друг к другу. Но и цена их невысока. Так что набери их как можно больше.");
			dict_dialogs.Add ("1_0_2", "Да не переживай. У тебя все получится. Ну... если не получится, я всего лишь тебя уволю с очередным понижением в звании. Хе-хе-хе...");

			dict_dialogs.Add ("1_1_0", "Срочный заказ. Нужны капли!");
			dict_dialogs.Add ("1_1_1", "Космокапли! Они не опасны, но умеют телепортироваться. Не дай им разбежаться... или растечься...");
			dict_dialogs.Add ("1_1_2", "Не сможешь собрать в космосе, есть и другое место для сбора. Говорят, их можно найти на планете галактических отходов.");
			dict_dialogs.Add ("1_1_3", "Копаться в целой планете мусора! Не об этом ли ты мечтал? Хе-хе-хе...");

			dict_dialogs.Add ("1_2_0", "Наша посудина разваливается! Нужен срочный ремонт. А для этого нам нужны Космофиксеры.");
			dict_dialogs.Add ("1_2_1", "Будь осторожен, не прикасайся к ним. Они могут и тебя фиксануть.");
			dict_dialogs.Add ("1_2_2", "И  тогда уже ты составишь  компанию своим мусорным монстрам в ожидании переработки. Хе-хе-хе...");

			dict_dialogs.Add ("1_3_0", "Хмм... впереди планета БарыгРай, а у нас ничего нет на продажу. Срочно заполнить грузовой отсек!");
			dict_dialogs.Add ("1_3_1", "Пользуйся Уменьшителем. Нам нужно много пришельцев. На БарыгРае барыжат по-крупному. Если не сможешь, придётся подыскать тебе другую работенку.");
			dict_dialogs.Add ("1_3_2", "Как тебе такой сюжет - \"Космический мусорщик стал мусорщиком на рынке БарыгРая\". Хе-хе-хе...");

			dict_dialogs.Add ("1_4_0", "Император объявил этот год - годом фермера. Цены на овощи невероятно взлетели. Нам с тобой есть чем заняться.");
			dict_dialogs.Add ("1_4_1", "Нет мой друг, мы не будем выращивать овощи. Мы их будем собирать.");
			dict_dialogs.Add ("1_4_2", "Научись вовремя замораживать Космоовощи, и мы разбогатеем.");
			dict_dialogs.Add ("1_4_3", "Ну может не мы,  может только я. Но не об этом ли ты мечтал? Хе-хе-хе...");

			dict_dialogs.Add ("1_5_0", "Надо бы немного подзаработать. У меня шоколад заканчивается...");
			dict_dialogs.Add ("1_5_1", "Ну... в смысле топливо, топливо у нас на исходе. Выполним небольшой заказик и полетим дальше. Да и тебе парочка Уменьшителей не помешает.");

			dict_dialogs.Add ("1_6_0", "Мой друг! Мне кажется, ты меня недолюбливаешь!");
			dict_dialogs.Add ("1_6_1", "Именно! У Светки... эмм... у командира 6й звёздной дивизии мусорщик вчера собрал такую гору мусора...! А ты? Что ты со мною делаешь?");
			dict_dialogs.Add ("1_6_2", "Значит никаких \"Э\". Иди и собери нужную сумму. Иначе я расстроюсь и не видать тебе повышения уже никогда. Понятно?!");

			dict_dialogs.Add ("1_7_0", "Что ж, мне кажется ты уже готов к повышению и можешь получить новый ранг \"ЧутьЛучшеЧемПростоМусорщик\". Хе-хе-хе...");
			dict_dialogs.Add ("1_7_1", "Я уже пригласила своих друзей отметить это событие. И мы будем очень рады, если ты пригласишь своих.");
			dict_dialogs.Add ("1_7_2", "Конечно же я имею в виду кругленьких, сладеньких, жирненьких... Космопузиков. И побыстрее, времени мало.");

			dict_dialogs.Add ("1_8_0", "Трепещи! Мы с тобой можем стать инициаторами новых великих открытий!");
			dict_dialogs.Add ("1_8_1", "В этом районе были замечены редкие существа - надувалы. И учёные наверняка выложат за них кругленькую сумму.");
			dict_dialogs.Add ("1_8_2", "Набери их как можно больше. Но будь аккуратен. Попадешь под плевок надувалы и остаток пути тебе придётся провести за бортом. Ты уже просто не влезешь на корабль. Хе-хе-хе...");

			dict_dialogs.Add ("1_9_0", "Что ж, вот и последний рубеж перед гиперпрыжком в новую галактику - планета Тыр-Тыр. И как ты уже наверняка знаешь, гиперпрыжки - дорогое удовольствие.");
			dict_dialogs.Add ("1_9_1", "Но обратного пути нет. И я уверена, ты сможешь мне помочь набрать нужную сумму.");
			dict_dialogs.Add ("1_9_2", "Конечно, в крайнем случае я могла бы продать тебя на Тыр-Тыре. Там мусорщики в цене и мне бы хватило с лихвой, но...");
			dict_dialogs.Add ("1_9_3", "Я действительно к тебе привыкла и как бы это странно не звучало -  мне будет тебя не хватать. Поэтому, если ты конечно не против, я бы и дальше хотела бороздить космос вместе с тобой.");
			dict_dialogs.Add ("1_9_4", "Одну секундочку. Сейчас пересчитаю все наши сбережения, но мне уже кажется, что...");
			dict_dialogs.Add ("1_9_5", "Да! Да! Да! Красавчик! Ты сделал это. Мы летим на Глизе 581.");
			dict_dialogs.Add ("1_9_6", "Новые приключения, новые чудики и это... Как только долетим, я сделаю тебе подарок!");
			dict_dialogs.Add ("1_9_7", "Я подарю тебе новое корыто... эмм... В смысле новый корабль для сбора мусора. Тебе его ещё дооолго собирать. Пригодится! Хе-хе-хе...");
			break;
		}
	}

	/// <summary>
	/// Only a Russian system changes anything, because the scene texts are already English and the
	/// English tables for menu, shop and debriefing are empty. GameObject.Find returns only active
	/// objects. If PauseScreen or LogoScreen is inactive or missing at Start, reading .transform
	/// throws and the remaining panels in this method are not translated.
	/// </summary>
	private void TranslateAllTxt(){
		if (Application.systemLanguage == SystemLanguage.Russian) {
			Transform pause = GameObject.Find ("PauseScreen").transform;
			// Depth 3 reaches "Txt" objects up to great-grandchildren of the pause screen.
			TranslateTxt (pause, dict_menu, 3);

			// Depth 1 checks only the direct children of the logo screen.
			Transform logo_screen = GameObject.Find ("LogoScreen").transform;
			TranslateTxt (logo_screen, dict_menu, 1);

			// shopPnl must be assigned in the Inspector. Reading its children inside TranslateTxt
			// fails on an unassigned field.
			TranslateTxt (shopPnl, dict_shop, 2);

			// Uses the panels exposed through gameUI.Instance, so that instance must already exist
			// when this Start runs.
			TranslateTxt (gameUI.Instance.pnl_Hints.transform, dict_hints, 3);

			TranslateTxt (gameUI.Instance.pnl_MissionComplete.transform, dict_debriefing, 2);

			// Depth 1, so only direct "Txt" children of this object are checked.
			TranslateTxt (gameUI.Instance.almostDone.transform, dict_debriefing, 1);
		}
	}

	void Update () {
	}

	/// <summary>
	/// Walks up to three levels below parent and replaces the text of each object named exactly
	/// "Txt" that has a Text component and whose current string is a key in dict. Objects with
	/// other names are not translated, but their children are still searched. Depth 1 covers
	/// children, 2 adds grandchildren, and 3 adds great-grandchildren; any depth below 2 acts like
	/// 1, and any depth above 3 acts like 3. Example: a "Txt" holding "SCORE" under a child "Row"
	/// is missed at depth 1 but becomes "ОЧКИ" at depth 2 with dict_debriefing.
	/// </summary>
	public void TranslateTxt(Transform parent, Dictionary<string, string>dict, int depth){

		for (int i = 0; i < parent.childCount; i++) {
			// The name comparison is exact and case-sensitive, so a Text object named "txt" or
			// "Txt (1)" is skipped.
			if (parent.GetChild (i).name == "Txt") {
				// GetComponent returns null when the object has no Text. The check below skips
				// such objects instead of throwing.
				Text txt = parent.GetChild (i).GetComponent<Text> ();

				// Texts whose string is not a key are left unchanged, which lets one panel mix
				// translatable and fixed labels.
				if (txt != null && dict.ContainsKey (txt.text)) {
					// After replacement the text is usually no longer a key, so calling this again
					// on the same panel leaves it as it is.
					txt.text = dict [txt.text];
				}
			}
				
			// Searches every child's children, whatever the child is named. A "Txt" with its own
			// Text children is also descended into.
			if (depth >= 2) {
				if (parent.GetChild (i).childCount != 0) {
					for (int k = 0; k < parent.GetChild (i).childCount; k++) {
						// Same exact-name rule as at the first level.
						if (parent.GetChild (i).GetChild (k).name == "Txt") {
							Text txt2 = parent.GetChild (i).GetChild (k).GetComponent<Text> ();

							// Same missing-component and missing-key guard as the first level.
							if (txt2 != null && dict.ContainsKey (txt2.text)) {
								txt2.text = dict [txt2.text];
							}
						}

						// The third level is searched only when the caller asks for depth 3 or
						// more.
						if (depth >= 3) {
							if (parent.GetChild (i).GetChild (k).childCount != 0) {
								for (int g = 0; g < parent.GetChild (i).GetChild (k).childCount; g++) {
									// This is the deepest level examined. A "Txt" one level
									// further down is never translated.
									if (parent.GetChild (i).GetChild (k).GetChild (g).name == "Txt") {
										Text txt3 = parent.GetChild (i).GetChild (k).GetChild (g).GetComponent<Text> (); 

										// Same guard as the upper levels.
										if (txt3 != null && dict.ContainsKey (txt3.text)) {
											txt3.text = dict [txt3.text];
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns the translation if txt is a key, otherwise txt itself. Outside Russian the table is
	/// empty, so the argument always comes back unchanged. It must not be called before Start, and
	/// a null argument makes ContainsKey throw ArgumentNullException.
	/// </summary>
	public string Dict_Debriefing(string txt){
		return dict_debriefing.ContainsKey (txt) ? dict_debriefing [txt] : txt;
	}

	/// <summary>
	/// Returns the mapped label or the input unchanged. Under English, for example, a Cyrillic
	/// creature key becomes its English name, while an unlisted key such as an arbitrary planet
	/// name is returned as given.
	/// </summary>
	public string Dict_Wiki(string txt){
		return dict_wiki.ContainsKey (txt) ? dict_wiki [txt] : txt;
	}

	/// <summary>
	/// Does nothing unless the system is Russian. Otherwise it finds the active "MainMenu" object,
	/// takes its "Buttons" child, and translates each button's label from dict_menu. Each button's
	/// third child (index 2) must carry the Text. A button with fewer than three children makes
	/// GetChild throw, and one without a Text component causes a NullReferenceException when .text
	/// is read. If MainMenu is inactive or has no Buttons child, the lookup chain fails before the
	/// loop starts.
	/// </summary>
	public void MenuButtons_Localization(){
		if (Application.systemLanguage == SystemLanguage.Russian) {
			menuButtons = GameObject.Find ("MainMenu").transform.FindChild ("Buttons");
			// Sized to the current number of buttons, so adding or removing buttons needs no
			// change here.
			menuButtons_txt = new Text[menuButtons.childCount];

			for (int i = 0; i < menuButtons_txt.Length; i++) {
				// Assumes the label sits at child index 2 of every button. Reordering a button's
				// children would read the wrong object.
				menuButtons_txt [i] = menuButtons.GetChild (i).GetChild (2).GetComponent<Text> ();

				// Labels with no entry in dict_menu keep their authored text.
				if (dict_menu.ContainsKey (menuButtons_txt [i].text)) {
					menuButtons_txt [i].text = dict_menu [menuButtons_txt [i].text];
				}
			}
		}
	}

	/// <summary>
	/// Called by other code with the wiki top panel. It translates "Txt" objects up to two levels
	/// below it, and only on a Russian system.
	/// </summary>
	public void WikiTopPnl_Localization(Transform topPnl){
		if (Application.systemLanguage == SystemLanguage.Russian) {
			TranslateTxt (topPnl, dict_wikiMenu, 2);
		}
	}

	/// <summary>
	/// Every dictionary must already exist, or Clear throws on a null field. It is called at the
	/// start of SetDictionaries and again before the Russian entries are added.
	/// </summary>
	private void ClearDictionaries(){
		dict_menu.Clear ();
		dict_menu2.Clear ();
		dict_shop.Clear ();
		dict_debriefing.Clear ();
		dict_wikiMenu.Clear ();
		dict_howToPlay.Clear ();
		dict_wikiInfo.Clear ();
		dict_wiki.Clear ();
		dict_hints.Clear ();
		dict_loadingHints.Clear ();
		dict_dialogs.Clear ();
	}
}
