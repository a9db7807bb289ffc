/*
 * Declares an empty class in the Brimetro namespace with no members.
 */
using UnityEngine;


namespace Brimetro
{
	public class SOUtil {
	}
}
