/*
 * Supplies the timed English subtitle entries for the third audio log: fourteen captions in rising
 * time order from 0.2 to 56.8 seconds. Each caption replaces the previous one once playback passes
 * its time.
 */
namespace Synobex {
	class SubtitlesData_03_EN {

		internal static AudioLogEntries GetData() {
			// A new list is built on every call, so callers never share one.
			AudioLogEntries subEntries = new AudioLogEntries();

			// Example: at 3.0 seconds this first caption is showing, and once time passes 3.1 the
			// next Update replaces it with the second.
			subEntries.Add(new AudioLogEntry() { playAtTime = 0.2f, text = "The Captain told me that nobody was upset," });
			subEntries.Add(new AudioLogEntry() { playAtTime = 3.1f, text = "but that it was definitely making the crew\r\nuncomfortable to have you walk around the ship," });
			subEntries.Add(new AudioLogEntry() { playAtTime = 7.2f, text = "making eye contact, greeting them, and doing \r\neverything else I’ve taught you to do." });
			subEntries.Add(new AudioLogEntry() { playAtTime = 14f, text = "It figures that I would go through all\r\nthis trouble to bring you to life..." });
			subEntries.Add(new AudioLogEntry() { playAtTime = 17.2f, text = "only to have you end up with a life just like mine." });
			subEntries.Add(new AudioLogEntry() { playAtTime = 21.3f, text = "The senior scientists came down last night and\r\ntook out the mod \u00AD or at least they thought they did." });
			subEntries.Add(new AudioLogEntry() { playAtTime = 27.7f, text = "They wanted to know how a night \r\nwatchman like me..." });
			subEntries.Add(new AudioLogEntry() { playAtTime = 30.6f, text = "could have managed to upload a personality layer \r\nonto something as sophisticated as you." });
			subEntries.Add(new AudioLogEntry() { playAtTime = 36.2f, text = "I guess complicated people have a way of\r\noverlooking the simplest things." });
			subEntries.Add(new AudioLogEntry() { playAtTime = 41f, text = "The last one to leave gave me a look\r\nlike he knew better though," });
			subEntries.Add(new AudioLogEntry() { playAtTime = 44.9f, text = "so I’ve decided to power you \r\ndown for the rest of the trip." });
			subEntries.Add(new AudioLogEntry() { playAtTime = 48.9f, text = "Once you’re on your own,\r\nI hope what I’ve done will help you." });
			subEntries.Add(new AudioLogEntry() { playAtTime = 53.5f, text = "It's only other people who make it\r\ndifficult to be different \u00AD" });
			// At 56.8, this last entry still comes before 59.75 seconds, where the 60-second end
			// time that AudioLogManager uses without a clip object hides the panel.
			subEntries.Add(new AudioLogEntry() { playAtTime = 56.8f, text = "without them around, being yourself\r\ncan be a good thing." });

			return subEntries;
		}
	}
}
