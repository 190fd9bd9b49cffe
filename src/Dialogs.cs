/*
 * Builds the scripted conversation for the current scene or mission as a queue of strings and
 * passes it to gameUI.Instance. The queue mixes localized lines from
 * Localization.Instance.dict_dialogs with literal control tokens: "-next-", the role markers
 * "-pilot-" and "-commander-", and underscore-prefixed tokens that in every sequence here directly
 * follow a role marker. SetDialogs only fills and hands over the queue, StartDialogs fills it and
 * then shows it, and AnotherDialogs builds one of three follow-up sequences and shows it. The
 * shared dialogs field holds whichever queue was built last.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Dialogs : MonoBehaviour {

	// Ссылка на экземпляр
	public static Dialogs Instance;
	/// <summary>
	/// Most recently built script. Each build assigns a fresh Queue, so no later call appends to a
	/// queue already handed to gameUI.
	/// </summary>
	Queue<string> dialogs;
	
	/// <summary>
	/// Publishes this component as Dialogs.Instance. If several instances exist, the last one to
	/// run Awake is the one reached through Instance.
	/// </summary>
	void Awake () {
		Instance = this;
	}
	
	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// Picks one sequence by checking the loaded scene name first and only then
	/// gameUI.Instance.galaxyNumber and missionNumber. If any lookup throws, the method stops
	/// before the queue is handed over.
	/// </summary>
	public void SetDialogs() {
		dialogs = new Queue<string>();

        // Application.loadedLevelName is the active scene's name, so inside DailyMission this
        // sequence is used whatever galaxy and mission are selected.
        if (Application.loadedLevelName == "DailyMission")
        {
            // Daily script: one localized line, a -next- break, then the pilot marker with its
            // token before the pilot's reply.
            dialogs.Enqueue(Localization.Instance.dict_dialogs["Daily_0"]);
            dialogs.Enqueue("-next-");
            dialogs.Enqueue("-pilot-");
            dialogs.Enqueue("_yap");
            dialogs.Enqueue(Localization.Instance.dict_dialogs["Yeap!"]);
        }
        else if (Application.loadedLevelName == "Test_Scene") {
            // Test_Scene gets one literal string and needs no localization lookup.
            dialogs.Enqueue("!!!");

        }
        else if (gameUI.Instance.galaxyNumber == 0) {
			// Galaxy 0 defines missions 0 to 2 only. Any other missionNumber falls through without
			// enqueuing anything. The same happens for galaxies other than 0 and 1.
			switch(gameUI.Instance.missionNumber) {
			// Mission keys follow galaxy_mission_index, here 0_0_0 to 0_0_2, in display order.
			// Shared replies such as Yeap! and Ghrrrrr... are keyed by their own text. After the
			// first -next- both role markers are set back to back before one reply, so a single
			// line carries a token for each speaker.
			case 0:
				dialogs.Enqueue(Localization.Instance.dict_dialogs["0_0_0"]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_yap");
				dialogs.Enqueue ("-commander-");
				dialogs.Enqueue ("_laugh");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["Ghrrrrr..."]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_normal");
				dialogs.Enqueue ("-commander-");
				dialogs.Enqueue ("_normal");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["0_0_1"]);
				dialogs.Enqueue(Localization.Instance.dict_dialogs["0_0_2"]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_yap");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["Yeap!"]);
				break;
			// Same layout as mission 0 with keys 0_1_0 to 0_1_2: both speakers are reset to
			// _normal before the two middle lines.
			case 1:
				dialogs.Enqueue(Localization.Instance.dict_dialogs["0_1_0"]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_yap");
				dialogs.Enqueue ("-commander-");
				dialogs.Enqueue ("_laugh");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["Ghrrrrr..."]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_normal");
				dialogs.Enqueue ("-commander-");
				dialogs.Enqueue ("_normal");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["0_1_1"]);
				dialogs.Enqueue(Localization.Instance.dict_dialogs["0_1_2"]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_yap");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["Yeap!"]);
				break;
			// Opens with two localized lines before the first -next- and has three after the
			// reset. AnotherDialogs case 1 uses the next keys in this series, 0_2_5 and 0_2_6.
			case 2:
				dialogs.Enqueue(Localization.Instance.dict_dialogs["0_2_0"]);
				dialogs.Enqueue(Localization.Instance.dict_dialogs["0_2_1"]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_yap");
				dialogs.Enqueue ("-commander-");
				dialogs.Enqueue ("_laugh");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["Ghrrrrr..."]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_normal");
				dialogs.Enqueue ("-commander-");
				dialogs.Enqueue ("_normal");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["0_2_2"]);
				dialogs.Enqueue(Localization.Instance.dict_dialogs["0_2_3"]);
				dialogs.Enqueue(Localization.Instance.dict_dialogs["0_2_4"]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_yap");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["Yeap!"]);
				break;
			}
		}
		else if (gameUI.Instance.galaxyNumber == 1) {
			// Galaxy 1 defines missions 0 to 9. Most of them end on the commander's Ghrrrrr...
			// reply rather than the pilot's Yeap!.
			switch(gameUI.Instance.missionNumber) {
			// Uses the _ooo token with the Uh... reply, then sets the pilot back to _normal for
			// 1_0_2.
			case 0:
				dialogs.Enqueue(Localization.Instance.dict_dialogs["1_0_0"]);
				dialogs.Enqueue(Localization.Instance.dict_dialogs["1_0_1"]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_ooo");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["Uh..."]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_normal");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["1_0_2"]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_yap");
				dialogs.Enqueue ("-commander-");
				dialogs.Enqueue ("_laugh");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["Ghrrrrr..."]);
				break;
			case 1:
				dialogs.Enqueue(Localization.Instance.dict_dialogs["1_1_0"]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_ooo");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["Uh..."]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_normal");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["1_1_1"]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_yap");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["Yeap!"]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_normal");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["1_1_2"]);
				dialogs.Enqueue(Localization.Instance.dict_dialogs["1_1_3"]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_yap");
				dialogs.Enqueue ("-commander-");
				dialogs.Enqueue ("_laugh");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["Ghrrrrr..."]);
				break;
			case 2:
				dialogs.Enqueue(Localization.Instance.dict_dialogs["1_2_0"]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_yap");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["Yeap!"]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_normal");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["1_2_1"]);
				dialogs.Enqueue(Localization.Instance.dict_dialogs["1_2_2"]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_yap");
				dialogs.Enqueue ("-commander-");
				dialogs.Enqueue ("_laugh");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["Ghrrrrr..."]);
				break;
			case 3:
				dialogs.Enqueue(Localization.Instance.dict_dialogs["1_3_0"]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_yap");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["Yeap!"]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_normal");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["1_3_1"]);
				dialogs.Enqueue(Localization.Instance.dict_dialogs["1_3_2"]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_yap");
				dialogs.Enqueue ("-commander-");
				dialogs.Enqueue ("_laugh");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["Ghrrrrr..."]);
				break;
			// Here a role marker follows 1_4_1 with no -next- between them, and 1_4_3 follows a
			// bare -next- with no role marker before it.
			case 4:
				dialogs.Enqueue(Localization.Instance.dict_dialogs["1_4_0"]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_ooo");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["Uh..."]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-commander-");
				dialogs.Enqueue ("_laugh");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["1_4_1"]);
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_normal");
				dialogs.Enqueue ("-commander-");
				dialogs.Enqueue ("_normal");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["1_4_2"]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_normal");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["Yeeaah!!!"]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue (Localization.Instance.dict_dialogs["1_4_3"]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_yap");
				dialogs.Enqueue ("-commander-");
				dialogs.Enqueue ("_laugh");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["Ghrrrrr..."]);
				break;
			case 5:
				dialogs.Enqueue(Localization.Instance.dict_dialogs["1_5_0"]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_ooo");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["Uh..."]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_normal");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["1_5_1"]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_yap");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["Yeap!"]);
				break;
			case 6:
				dialogs.Enqueue(Localization.Instance.dict_dialogs["1_6_0"]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_ooo");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["Uh..."]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_normal");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["1_6_1"]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_ooo");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["Uh..."]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_normal");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["1_6_2"]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_yap");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["Yeap!"]);
				break;
			case 7:
				dialogs.Enqueue(Localization.Instance.dict_dialogs["1_7_0"]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_yap");
				dialogs.Enqueue ("-commander-");
				dialogs.Enqueue ("_laugh");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["Ghrrrrr..."]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-commander-");
				dialogs.Enqueue ("_normal");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["1_7_1"]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_ooo");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["Uh..."]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue (Localization.Instance.dict_dialogs["1_7_2"]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_yap");
				dialogs.Enqueue ("-commander-");
				dialogs.Enqueue ("_laugh");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["Ghrrrrr..."]);
				break;
			case 8:
				// As in mission 4, 1_8_1 comes after a bare -next-, and the pilot marker follows
				// it without a break.
				dialogs.Enqueue(Localization.Instance.dict_dialogs["1_8_0"]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_ooo");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["Uh..."]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue (Localization.Instance.dict_dialogs["1_8_1"]);
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_normal");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["1_8_2"]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_yap");
				dialogs.Enqueue ("-commander-");
				dialogs.Enqueue ("_laugh");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["Ghrrrrr..."]);
				break;
			case 9:
				// Ends on Yeeaah!!! without Ghrrrrr.... AnotherDialogs case 2 continues the key
				// series from 1_9_4 to 1_9_7.
				dialogs.Enqueue(Localization.Instance.dict_dialogs["1_9_0"]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_ooo");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["Uh..."]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue (Localization.Instance.dict_dialogs["1_9_1"]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_yap");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["Yeap!"]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_normal");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["1_9_2"]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_ooo");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["Uh..."]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-commander-");
				dialogs.Enqueue ("_laugh");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["1_9_3"]);
				dialogs.Enqueue ("-next-");
				dialogs.Enqueue ("-pilot-");
				dialogs.Enqueue ("_normal");
				dialogs.Enqueue(Localization.Instance.dict_dialogs["Yeeaah!!!"]);
				break;
			}
		}

		// The queue is passed even when it is empty, for example for galaxy 0 mission 5. Showing
		// it is left to the caller.
		gameUI.Instance.SetDialogs(dialogs);
	}

	/// <summary>
	/// Rebuilds the queue and then shows it. This order means ShowDialogs is called only after
	/// gameUI holds the new queue.
	/// </summary>
	public void StartDialogs() {
		SetDialogs ();
		gameUI.Instance.ShowDialogs ();
	}

    /// <summary>
    /// Builds one of three fixed follow-up scripts by number, then hands it over and shows it.
    /// Number 0 uses the Daily_1 and Daily_2 keys, 1 uses 0_2_5 and 0_2_6, and 2 uses 1_9_4 to
    /// 1_9_7.
    /// </summary>
    public void AnotherDialogs(int dialogNumber)
    {
        // There is no default case. For any other number the field is not reassigned, so the queue
        // from the previous SetDialogs or AnotherDialogs call is passed and shown again, or null
        // if neither has run on this instance.
        switch (dialogNumber)
        {
            // Yeeaah!!! sits between two -next- tokens with no role marker before it.
            case 0:
                dialogs = new Queue<string>();
                dialogs.Enqueue(Localization.Instance.dict_dialogs["Daily_1"]);
                dialogs.Enqueue("-next-");
                dialogs.Enqueue(Localization.Instance.dict_dialogs["Yeeaah!!!"]);
                dialogs.Enqueue("-next-");
                dialogs.Enqueue(Localization.Instance.dict_dialogs["Daily_2"]);
                dialogs.Enqueue("-next-");
                dialogs.Enqueue("-pilot-");
                dialogs.Enqueue("_yap");
                dialogs.Enqueue(Localization.Instance.dict_dialogs["Yeap!"]);
                break;
            case 1:
                dialogs = new Queue<string>();

                dialogs.Enqueue(Localization.Instance.dict_dialogs["0_2_5"]);
                dialogs.Enqueue("-next-");
                dialogs.Enqueue(Localization.Instance.dict_dialogs["Yeeaah!!!"]);
                dialogs.Enqueue("-next-");
                dialogs.Enqueue(Localization.Instance.dict_dialogs["0_2_6"]);
                dialogs.Enqueue("-next-");
                dialogs.Enqueue("-pilot-");
                dialogs.Enqueue("_yap");
                dialogs.Enqueue("-commander-");
                dialogs.Enqueue("_laugh");
                dialogs.Enqueue(Localization.Instance.dict_dialogs["Ghrrrrr..."]);
                break;

            case 2:
                dialogs = new Queue<string>();

                // Starts with no role marker, then sets only the commander marker before 1_9_5,
                // with no -next- between the two lines. The closing Ghrrrrr... here follows the
                // pilot's _yap rather than the commander's _laugh.
                dialogs.Enqueue(Localization.Instance.dict_dialogs["1_9_4"]);
                dialogs.Enqueue("-commander-");
                dialogs.Enqueue("_laugh");
                dialogs.Enqueue(Localization.Instance.dict_dialogs["1_9_5"]);
                dialogs.Enqueue("-next-");
                dialogs.Enqueue(Localization.Instance.dict_dialogs["Yeeaah!!!"]);
                dialogs.Enqueue("-next-");


                // The commander is set back to _normal for 1_9_6 right after the Yeeaah!!! break.
                dialogs.Enqueue("-commander-");
                dialogs.Enqueue("_normal");
                dialogs.Enqueue(Localization.Instance.dict_dialogs["1_9_6"]);
                dialogs.Enqueue("-next-");
                dialogs.Enqueue("-pilot-");
                dialogs.Enqueue("_ooo");
                dialogs.Enqueue(Localization.Instance.dict_dialogs["Uh..."]);
                dialogs.Enqueue("-next-");
                dialogs.Enqueue("-commander-");
                dialogs.Enqueue("_laugh");
                dialogs.Enqueue(Localization.Instance.dict_dialogs["1_9_7"]);
                dialogs.Enqueue("-next-");
                dialogs.Enqueue("-pilot-");
                dialogs.Enqueue("_yap");
                dialogs.Enqueue(Localization.Instance.dict_dialogs["Ghrrrrr..."]);
                break;
        }
        // The queue is handed over before ShowDialogs so that the sequence just built is the one
        // displayed.
        gameUI.Instance.SetDialogs(dialogs);
        gameUI.Instance.ShowDialogs();
    }
}
