// Stand-in for the Boo.Lang runtime library (not served by NuGet): only the joining that
// menuScript and SkinShopScript call, done for real.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>Boo's "+" on a string and anything else: both joined as text.</summary>
		public static string op_Addition(object lhs, object rhs)
		{
			return string.Concat(lhs, rhs);
		}
	}
}
