/*
 * Empty base class of the marshalling nodes, with a static flag starting true.
 */
namespace msclr
{
	namespace interop
	{
		internal class context_node_base
		{
			public static bool _Needs_Context = true;
			// Constructors

			public context_node_base()
			{
			}

		}
	}

}
