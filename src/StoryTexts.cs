/*
 * Maps an inspected item's name to the narration that InspectionMode shows, and that name also
 * serves as the title. The case labels must therefore match the GameObject names exactly,
 * including spaces and capitals. Any name that isn't listed returns null.
 */
using TMPro;
using UnityEngine;

public class StoryTexts : MonoBehaviour
{
	// Getter function to get the story text based on the inspected item 
    public string GetStoryText(string name)
    {
        // The match is exact and case-sensitive, so "wallet" or "Wallet " falls through to
        // default.
        switch (name)
        {
            case "Wedding Picture":
                // Each \n starts a new line in the story text label.
                return "\"My wedding picture.\nI remember her, my wife…\nI cannot recall her name.\nI need to keep looking around,\nI must remember!\"";

            case "Rusty Box Cutter":
                return "\"It's fragile, might break\nat any moment.\"";

            case "Antique Key":
                return "\"Looks fancy,\nperhaps this unlocks something important.\"";

            case "Coffee Shop Receipt":
                return "SUNDEER CAFE. \nMedium Latte.........2, 39$\n Large Irish Cappuccino.........2, 99$ \n\"Irish Cappuccino, her favourite.\nShe could talk about Ireland for hours.This receipt must be from our first date!I'm starting to remember more, but it's all so fuzzy...\"";
            
            case "Wallet":
                return "\"An old leather wallet.\nInside is some change and nothing more…\"";

            case "Claddagh Ring":
                return "\"This... This must be... Yes! The ring I used to propose to her on our trip to Ireland! She looked so happy and when I saw the ring...It may have been an impulsive decision, but we never regretted it. I think... I can’t remember... Damn it! I need to keep searching!\"";

            case "Crowbar":
                return "\"I could force open the other one with this thing.\"";

			// This text tells the player that a date is the chest combination, so it must agree
			// with ChestUnlocking's answer.
			case "Music Box":
				return "\"There's something engraved on the inside of the lid – \"Tom & Mary 2017-07-19\". Mary... How could I ever have forgotten..? Forgive me, Mary... I remember it all: our wedding day, your mother’s gift to us – a beautiful music box. That was the first time she accepted me as family.\n Everything was perfect, we were so happy. But... No. I must not be remembering this right... You can’t be... The wedding date must be the combination for the lock on the chest! I have to see what’s inside\"";

            // InspectionMode treats an item with this name as the ending item. Inspecting it shows
            // this text and starts the Ending sequence.
            case "Ring Box":
                return "\"There's no mistaking it, this is the ring I put on her finger on our wedding day... But if it’s here then... Then...\"";

            // An item renamed in the scene, or missing from this list, gets null as its story
            // text.
            default:
                return null;
        }
    }
}
