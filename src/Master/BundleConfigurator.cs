/*
 * Empty component marked to run in edit mode; it has no behaviour.
 */
using UnityEngine;

namespace Master
{
	[ExecuteInEditMode]
	public class BundleConfigurator: MonoBehaviour
	{

	}
}
