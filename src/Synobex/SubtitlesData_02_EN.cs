/*
 * Supplies the timed English subtitle entries for the second audio log: seven captions from 0.2 to
 * 41.7 seconds, in rising order.
 */
namespace Synobex {
	class SubtitlesData_02_EN {

		internal static AudioLogEntries GetData() {
			// A new list is built on every call, so callers never share one.
			AudioLogEntries subEntries = new AudioLogEntries();

			subEntries.Add(new AudioLogEntry() { playAtTime = 0.2f, text = "The party last night was the first time\r\nI’ve even been to the command deck. " });
			subEntries.Add(new AudioLogEntry() { playAtTime = 5.6f, text = "Seems like everyone on this trip is\r\nsome kind of a VIP \u00AD generals, scientists, engineers..." });
			subEntries.Add(new AudioLogEntry() { playAtTime = 13.1f, text = "...and a bunch of other people talking about how important\r\nyou guys are, but who would never actually take a job watching over you." });
			// Example: once playback passes 22 seconds, this caption replaces the previous one,
			// which was shown for 8.9 seconds.
			subEntries.Add(new AudioLogEntry() { playAtTime = 22f, text = "I left after a few minutes.\r\nI could tell people were uncomfortable with me being there." });
			subEntries.Add(new AudioLogEntry() { playAtTime = 30.8f, text = "I know nobody trusts me.\r\nI know nobody thinks I can do anything." });
			subEntries.Add(new AudioLogEntry() { playAtTime = 36.8f, text = "People have looked through me my entire life." });
			// The final caption has no successor, so it stays on screen until the log's panel is
			// hidden.
			subEntries.Add(new AudioLogEntry() { playAtTime = 41.7f, text = "But if you can understand this recording,\r\nmaybe those people will finally know they were wrong." });

			return subEntries;
		}
	}
}
