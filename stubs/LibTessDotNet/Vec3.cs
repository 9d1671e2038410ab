// Stand-in for the LibTessDotNet tessellation library: only the vertex position type that the
// library's fragments in src/LibTessDotNet name.
namespace LibTessDotNet
{
	public struct Vec3 { }
}
