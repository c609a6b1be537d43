/*
 * Declares an empty internal class with no fields, properties or methods.
 */
using CalabashTools;

namespace DanmuPro.BLL {
internal class IniBLL {
	
}
}
