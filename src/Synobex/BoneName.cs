/*
 * Defines a fixed set of skeleton bones, each pairing a BoneNameEnum value with the bone's
 * transform name. The constructor is private, so the static fields are the only instances. Values
 * yields these bones in a fixed order. The static constructor walks Values to fill a lookup from
 * enum to instance, which is how GetFromEnum maps back from an enum value.
 */
using System.Collections.Generic;

namespace Synobex
{
	// Bone Name Class
	public class BoneName
	{
		public static readonly BoneName		HEAD				= new BoneName(BoneNameEnum.HEAD,		"SH_HeadJ");
		public static readonly BoneName		HEAD_TIP			= new BoneName(BoneNameEnum.HEAD_TIP,	"SH_JawJ");

		public static readonly BoneName		SPINE_ROOT			= new BoneName(BoneNameEnum.SPINE_ROOT,	"SH_ROOTJ");
		public static readonly BoneName		SPINE_CENTER		= new BoneName(BoneNameEnum.SPINE_CENTER,"SH_Spine01J");
		public static readonly BoneName		SPINE_TOP			= new BoneName(BoneNameEnum.SPINE_TOP,	"SH_SpineTopJ");

		public static readonly BoneName		R_SHOULDER			= new BoneName(BoneNameEnum.R_SHOULDER,	"SH_rShoulderJ");
		public static readonly BoneName		R_ELBOW				= new BoneName(BoneNameEnum.R_ELBOW,		"SH_rElbowJ");
		public static readonly BoneName		R_WRIST				= new BoneName(BoneNameEnum.R_WRIST,		"SH_rWristJ");

		public static readonly BoneName		L_SHOULDER			= new BoneName(BoneNameEnum.L_SHOULDER,	"SH_lShoulderJ");
		public static readonly BoneName		L_ELBOW				= new BoneName(BoneNameEnum.L_ELBOW,		"SH_lElbowJ");
		public static readonly BoneName		L_WRIST				= new BoneName(BoneNameEnum.L_WRIST,		"SH_lWristJ");

		public static readonly BoneName		R_HIP				= new BoneName(BoneNameEnum.R_HIP,		"SH_rHipJ");
		public static readonly BoneName		R_KNEE				= new BoneName(BoneNameEnum.R_KNEE,		"SH_rKneeJ");
		public static readonly BoneName		R_ANKLE				= new BoneName(BoneNameEnum.R_ANKLE,		"SH_rAnkleJ");

		public static readonly BoneName		L_HIP				= new BoneName(BoneNameEnum.L_HIP,		"SH_lHipJ");
		public static readonly BoneName		L_KNEE				= new BoneName(BoneNameEnum.L_KNEE,		"SH_lKneeJ");
		public static readonly BoneName		L_ANKLE				= new BoneName(BoneNameEnum.L_ANKLE,		"SH_lAnkleJ");

		private readonly BoneNameEnum		id;
		private readonly string				name;

		// make a dictionary
		private static readonly Dictionary<BoneNameEnum, BoneName> BY_ENUM = new Dictionary<BoneNameEnum, BoneName>();
		/// <summary>
		/// Static field initializers run before this body, so every bone and the dictionary already
		/// exist when the loop runs.
		/// </summary>
		static BoneName()
		{
			foreach(BoneName bone in Values)
			{
				// Add throws on a duplicate key, so every bone must have a distinct enum value or
				// the type fails to initialize.
				BY_ENUM.Add(bone.GetEnum(), bone);
			}
		}

		private BoneName(BoneNameEnum id, string name)
		{
			this.id = id;
			this.name = name;
		}


		// Methods
		public static IEnumerable<BoneName> Values
		{
			// A new bone needs both a field and a yield here; otherwise it is missing from Values
			// and from the lookup.
			get
			{
				yield return HEAD;
				yield return HEAD_TIP;

				yield return SPINE_ROOT;
				yield return SPINE_CENTER;
				yield return SPINE_TOP;

				yield return R_SHOULDER;
				yield return R_ELBOW;
				yield return R_WRIST;

				yield return L_SHOULDER;
				yield return L_ELBOW;
				yield return L_WRIST;

				yield return R_HIP;
				yield return R_KNEE;
				yield return R_ANKLE;

				yield return L_HIP;
				yield return L_KNEE;
				yield return L_ANKLE;
			}
		}

		internal BoneNameEnum GetEnum()
		{
			return id;
		}

		public string GetName()
		{
			return name;
		}

		internal static BoneName GetFromEnum(BoneNameEnum myEnum)
		{
			// Throws KeyNotFoundException for an enum value that has no bone in Values.
			return BY_ENUM[myEnum];
		}

	}
}
