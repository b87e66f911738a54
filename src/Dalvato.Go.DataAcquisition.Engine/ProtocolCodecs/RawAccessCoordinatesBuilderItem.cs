using System;

namespace Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs
{
    /// <summary>
    /// One kind of brick of a raw access pattern: the token is the keyword alone, or, for bricks
    /// that take a parameter, "keyword(parameter=value)", the value going to the builder function.
    /// </summary>
    public class RawAccessCoordinatesBuilderItem
    {
        private readonly Type _brickType;
        private readonly string _keyword;
        private readonly string _parameterName;
        private readonly CustomCommandBrickBuilderFunc _builder;

        public RawAccessCoordinatesBuilderItem(Type brickType, string keyword)
            : this(brickType, keyword, string.Empty, null)
        {
        }

        public RawAccessCoordinatesBuilderItem(Type brickType, string keyword, string parameterName, CustomCommandBrickBuilderFunc builder)
        {
            _brickType = brickType;
            _keyword = keyword;
            _parameterName = parameterName;
            _builder = builder;
        }

        /// <summary>
        /// The brick the token stands for, or null when the token is not of this kind.
        /// </summary>
        public CustomPatternBrick Parse(string token)
        {
            if (token == null || string.IsNullOrEmpty(_keyword))
            {
                return null;
            }

            token = token.Trim();
            if (_builder == null)
            {
                return token == _keyword ? (CustomPatternBrick)Activator.CreateInstance(_brickType) : null;
            }

            string prefix = _keyword + "(" + _parameterName + "=";
            if (!token.StartsWith(prefix) || !token.EndsWith(")"))
            {
                return null;
            }

            CustomPatternBrick brick = (CustomPatternBrick)Activator.CreateInstance(_brickType);
            string value = token.Substring(prefix.Length, token.Length - prefix.Length - 1);
            return _builder(brick, value) ? brick : null;
        }
    }
}
