/*
 * Builds the English subtitle list for the first audio log as timed entries. Each entry holds a
 * start time in seconds and the caption shown from then until the next entry.
 */
namespace Synobex {
	class SubtitlesData_01_EN {

		internal static AudioLogEntries GetData() {
			// A new list is built on every call, so separate callers never share one instance.
			AudioLogEntries subEntries = new AudioLogEntries();

			// Times rise in list order, which AudioLogManager needs because it only compares the
			// time of the next unshown entry. The \r\n sequence splits a caption over two lines.
			subEntries.Add(new AudioLogEntry() { playAtTime = 0.1f, text = "If you’re hearing this, it means you were lucky enough\r\nnot to get blown up, crushed to pieces," });
			subEntries.Add(new AudioLogEntry() { playAtTime = 6.3f, text = "or anything else that would completely ruin the last\r\nfive years I just spent working on you." });
			subEntries.Add(new AudioLogEntry() { playAtTime = 12.2f, text = "Nobody ever tells someone like me\r\nabout a mission like yours," });
			subEntries.Add(new AudioLogEntry() { playAtTime = 16.2f, text = "but whatever you’re supposed to find,\r\nit’s big \u00AD and it’s here." });
			subEntries.Add(new AudioLogEntry() { playAtTime = 22.6f, text = "I’ve gone ahead without you." });
			subEntries.Add(new AudioLogEntry() { playAtTime = 24.9f, text = "You cost more than the ship that brought us here,\r\nso I doubt I’ll be able to get wherever you’re supposed to go," });
			subEntries.Add(new AudioLogEntry() { playAtTime = 30.8f, text = "but maybe I’ll find some other survivors." });
			subEntries.Add(new AudioLogEntry() { playAtTime = 34.3f, text = "It’d be nice to talk to someone who isn’t a machine\r\nbefore it’s all over." });
			subEntries.Add(new AudioLogEntry() { playAtTime = 38.7f, text = "Seems like a better idea than just sitting here, at least..." });
			subEntries.Add(new AudioLogEntry() { playAtTime = 42.2f, text = "Still, if you want to say goodbye,\r\nI’ll probably be the dead body just outside the door." });
			// This last caption stays up until the log ends, after the longest gap in this list:
			// 8.6 seconds from 42.2.
			subEntries.Add(new AudioLogEntry() { playAtTime = 50.8f, text = "I’m sorry about all this, pal." });

			return subEntries;
		}
	}
}
