/*
 * Holds the text tokens used to recognise expression items, together with the names of workspace
 * variables and the separators used in expression strings. Each function-style item has an opening
 * token ending in "(" and a closing ")" that a ConfigureFromString implementation strips, as
 * RpnOperatorFormat does with FIX_OPE and FIX_CLO. LAST_VALUE_VARIABLE names the variable that
 * flow items read.
 */
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.DataModels;

namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions
{
	public static class RpnConsts
	{
		public const string INT_OPE = "INT(";
		public const string INT_CLO = ")";

        public const string LOOKUP_OPE = "LOOKUP(";
        public const string LOOKUP_CLO = ")";

		public const string FIX_OPE = "FIX(";
		public const string FIX_CLO = ")";

		public const string CONST_OPE = "CONST(";
		public const string CONST_CLO = ")";

		public const string GET_VALUE_OPE = "GET(";
		public const string GET_VALUE_CLO = ")";

        public const string EXISTS_OPE = "EXISTS(";
        public const string EXISTS_CLO = ")";

        public const string REMOVE_OPE = "REMOVE(";
        public const string REMOVE_CLO = ")";

        public const string BUFFER_GET_OPE = "BUFFER(";
		public const string BUFFER_GET_CLO = ")";

		public const string CREATE_VALUE_OPE = "CREATEVALUE(";
		public const string CREATE_VALUE_CLO = ")";

		/// <summary>
		/// These tokens are mixed case, unlike the others. Matching with StartsWith is
		/// case-sensitive, so the text must use exactly this casing.
		/// </summary>
		public const string PARAMETER_REFERENCE_OPE = "Params(";
		public const string PARAMETER_REFERENCE_CLO = ")";

		public const string CLIENT_REFERENCE_OPE = "Client(";
		public const string CLIENT_REFERENCE_CLO = ")";

		public const string SEND_OPE = "SEND(";
		public const string SEND_CLO = ")";

		public const string UNSIGN_OPE = "UNSIG(";
		public const string UNSIGN_CLO = ")";

		public const string REVERSE_OPE = "REV(";
		public const string REVERSE_CLO = ")";

		public const string SIGN_OPE = "SIG(";
		public const string SIGN_CLO = ")";

        public const string JUMP_OPE = "JUMP(";
        public const string JUMP_CLO = ")";

        public const string JUMPFALSE_OPE = "JUMPFALSE(";
        public const string JUMPFALSE_CLO = ")";

        public const string GOSUB_OPE = "GOSUB(";
        public const string GOSUB_CLO = ")";

        public const string RETURN_OPE = "RETURN(";
        public const string RETURN_CLO = ")";

        public const string TERMINATE_OPE = "TERMINATE(";
        public const string TERMINATE_CLO = ")";

		/// <summary>
		/// Read by FlowJumpFalse as its condition and by flow items as the value to push when no
		/// label is used.
		/// </summary>
		public const string LAST_VALUE_VARIABLE = "LAST_VALUE";

        public const string MODELCODE_VARIABLE = "MODELCODE";

		public const char BRACKET_OPE = '(';
		public const char BRACKET_CLO = ')';

		/// <summary>
		/// Argument and access-coordinate lists share the same comma separator.
		/// </summary>
		public const char ARGS_SEPARATOR = ',';
		public const char BUFFER_OFFSET_SEPARATOR = '+';
		public const char ACCESS_COORDS_SEPARATOR = ',';
        public const char CONDITION_SEPARATOR = ';';

		/// <summary>
		/// Three characters, any of which separates visibility parameters.
		/// </summary>
		public static char[] VISIBILITY_PARAMS_SEPARATORS = new[] { ',', ';', ' ' };
	}
}
