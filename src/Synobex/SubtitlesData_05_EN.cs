/*
 * Supplies the timed English subtitle entries for the fifth audio log: seventeen captions in
 * rising time order from 0.6 to 77.9 seconds. This is the longest list among these files.
 */
namespace Synobex {
	class SubtitlesData_05_EN {

		internal static AudioLogEntries GetData() {
			// A new list is built on every call, so callers never share one.
			AudioLogEntries subEntries = new AudioLogEntries();

			// Example: this caption appears once playback passes 0.6 seconds and is replaced after
			// 6.5.
			subEntries.Add(new AudioLogEntry() { playAtTime = 0.6f, text = "Whatever emotions I’ve managed to give you,\r\na part of me wishes I could take them back." });
			subEntries.Add(new AudioLogEntry() { playAtTime = 6.5f, text = "Hopefully the things on this planet\r\nwon’t turn you into some kind of monster." });
			subEntries.Add(new AudioLogEntry() { playAtTime = 11.4f, text = "Truthfully - I don’t know what they’re turning me into." });
			subEntries.Add(new AudioLogEntry() { playAtTime = 15.2f, text = "But somehow the shock is keeping me going." });
			subEntries.Add(new AudioLogEntry() { playAtTime = 19.7f, text = "When I first got to this lake, that scientist\r\nfrom the night I shut you down was here." });
			subEntries.Add(new AudioLogEntry() { playAtTime = 26.3f, text = "He was still alive, though not by much." });
			subEntries.Add(new AudioLogEntry() { playAtTime = 30.3f, text = "Some kind of creature had ripped him apart," });
			subEntries.Add(new AudioLogEntry() { playAtTime = 34.8f, text = "but even coughing through blood,\r\nthe only thing he asked about was you." });
			subEntries.Add(new AudioLogEntry() { playAtTime = 40.9f, text = "He said that all that matters\r\nis that you make it to the end of the signal." });
			subEntries.Add(new AudioLogEntry() { playAtTime = 46.5f, text = "And that I make it there with you." });
			subEntries.Add(new AudioLogEntry() { playAtTime = 49.7f, text = "When I asked him who cares what happens to me," });
			subEntries.Add(new AudioLogEntry() { playAtTime = 52.4f, text = "he said something about how it wasn’t enough \r\nto simply be able to make choices:" });
			subEntries.Add(new AudioLogEntry() { playAtTime = 57.5f, text = "That everybody still needs a reason\r\nto make the right one." });
			// Captions from 61.6 on lie past the 60-second end time that AudioLogManager uses when
			// it gets no clip object, so without a clip they are never reached.
			subEntries.Add(new AudioLogEntry() { playAtTime = 61.6f, text = "When I asked him what that meant,\r\nhe died." });
			subEntries.Add(new AudioLogEntry() { playAtTime = 66.9f, text = "I’d wait for you... I’d go back for you." });
			subEntries.Add(new AudioLogEntry() { playAtTime = 72.6f, text = "But whatever got to him might be waiting for me too." });
			// The final caption stays until the log ends.
			subEntries.Add(new AudioLogEntry() { playAtTime = 77.9f, text = "Hopefully it can’t swim." });

			return subEntries;
		}
	}
}
