/*
 * Declares an empty user class with only a parameterless constructor.
 */
namespace JBApp
{
	public class JBUser {
		public JBUser () {}
	}
}
