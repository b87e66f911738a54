/*
 * Describes how a virtual resource is computed: an expression string such as "high alarm {0}" plus
 * the arguments that go with it, serialized as "expr" and "args". It has value equality over both
 * parts and a deep clone that builds a new argument list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Interfaces;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Business.Lean
{
    [DataContract]
    public class VirtualResourceComputation : ICloneable, IDeepCloneable<VirtualResourceComputation>, IEquatable<VirtualResourceComputation>
    {
        #region Public Constructors

        /// <summary>
        /// Leaves Expression and Arguments null.
        /// </summary>
        public VirtualResourceComputation()
        {
        }

        /// <summary>
        /// A null array becomes an empty list, and calling with no arguments also gives an empty
        /// list. A given array is copied into a new list, so later changes to the array do not
        /// reach the computation.
        /// </summary>
        public VirtualResourceComputation(string expression, params string[] arguments)
        {
            Expression = expression;
            Arguments = arguments?.ToList() ?? new List<string>();
        }

        #endregion Public Constructors

        #region Public Properties

        [DataMember(Name = "args")]
        public List<string> Arguments
        {
            get;
            set;
        }

        [DataMember(Name = "expr")]
        public string Expression
        {
            get;
            set;
        }

        #endregion Public Properties

        #region Operators

        public static bool operator !=(VirtualResourceComputation x, VirtualResourceComputation y) => !(x == y);

        public static bool operator ==(VirtualResourceComputation x, VirtualResourceComputation y) => x?.Equals(y) ?? ReferenceEquals(y, null);

        #endregion Operators

        #region Public Methods

        public object Clone() => DeepClone();

        /// <summary>
        /// Builds a new instance through the constructor, so the clone gets its own copy of the
        /// argument list.
        /// </summary>
        public VirtualResourceComputation DeepClone() => new VirtualResourceComputation(Expression, Arguments.ToArray());

        public bool Equals(VirtualResourceComputation other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // The class is not sealed, so a derived computation never equals a base one even when
            // the fields match.
            if (GetType() != other.GetType())
            {
                return false;
            }

            if (Expression != other.Expression)
            {
                return false;
            }

            if (!Arguments.HaveTheSameElements(other.Arguments))
            {
                return false;
            }

            return true;
        }

        public override bool Equals(object other) => Equals(other as VirtualResourceComputation);

        /// <summary>
        /// Every instance hashes to 0, consistent with Equals.
        /// </summary>
        public override int GetHashCode() => 0;

        #endregion Public Methods
    }
}
