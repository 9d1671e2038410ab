/*
 * Supplies the timed English subtitle entries for the fourth audio log: ten captions in rising
 * time order from 0.4 to 35.9 seconds.
 */
namespace Synobex {
	class SubtitlesData_04_EN {

		internal static AudioLogEntries GetData() {
			// A new list is built on every call, so callers never share one.
			AudioLogEntries subEntries = new AudioLogEntries();

			// Example: nothing is shown until playback passes 0.4 seconds, and this caption then
			// holds until 4.1.
			subEntries.Add(new AudioLogEntry() { playAtTime = 0.4f, text = "My guess is we both made it\r\nat least this far." });
			subEntries.Add(new AudioLogEntry() { playAtTime = 4.1f, text = "I don’t know what in the world\r\nis going on here," });
			subEntries.Add(new AudioLogEntry() { playAtTime = 7.4f, text = "but we definitely aren’t alone." });
			subEntries.Add(new AudioLogEntry() { playAtTime = 11f, text = "You see that thing in the distance?\r\nThat signal tower?" });
			subEntries.Add(new AudioLogEntry() { playAtTime = 15.6f, text = "It must be where the transmission is coming from." });
			subEntries.Add(new AudioLogEntry() { playAtTime = 18.7f, text = "I’m going to get as far as I can\r\nand then set up camp for the night." });
			subEntries.Add(new AudioLogEntry() { playAtTime = 24f, text = "I don’t even have the energy to walk much further," });
			subEntries.Add(new AudioLogEntry() { playAtTime = 27f, text = "nevermind trying to fight whatever pours out\r\nof this place when the sun goes down." });
			subEntries.Add(new AudioLogEntry() { playAtTime = 32.4f, text = "If I don’t see you by tomorrow..." });
			// The final caption stays until the log ends, so its on-screen time depends on the
			// clip length, not on this list.
			subEntries.Add(new AudioLogEntry() { playAtTime = 35.9f, text = "I guess you're not coming." });

			return subEntries;
		}
	}
}
