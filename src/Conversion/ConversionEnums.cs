/*
 * Defines a three-way selection option and combinable readable/writable access flags.
 */
using System;

namespace Conversion {
	internal enum SelectionOption {
		Default = 0,
		Primary = 1,
		Secondary = 2
	}

	[Flags]
	internal enum AccessFlags {
		None = 0,
		Readable = 1,
		Writable = 2
	}
}
