
namespace Dalvato.Go.Presentation.Web.Settings
{
      /// <summary>
      /// Serializable parameter holding its current value and its pending new value.
      /// </summary>
      [System.Serializable]
      public sealed class ParameterDto
      {

          /// <summary>
          /// Gets or sets the record id.
          /// </summary>
          /// <value>
          /// The record id. Readonly
          /// </value>
          public int wdeRecordId { get; set; }

          /// <summary>
          /// Gets or sets the name.
          /// </summary>
          /// <value>
          /// The name. Readonly
          /// </value>
          public string decName { get; set; }

          /// <summary>
          /// Holds the current value. Assigning decValue clears the pending value, so a fresh value
          /// starts out unchanged.
          /// </summary>
          string _value;
          /// <summary>
          /// Gets or sets the value.
          /// </summary>
          /// <value>
          /// The value. Not empty
          /// </value>
          public string decValue
          {
              get
              {
                  return _value;
              }
              set
              {
                  _value = value;
                  _newValue = string.Empty;
              }
          }

          string _newValue;
          /// <summary>
          /// Gets or sets the new value.
          /// </summary>
          /// <value>
          /// The new value. Empty if unmodified
          /// </value>
          public string decNewValue
          {
              get
              {
                  // A pending value equal to the current one reads as empty, so setting it back to
                  // the original counts as no change. The comparison is case-sensitive and ordinal
                  // by culture; two null values compare equal.
                  return
                      string.Compare(_newValue, _value) == 0 ? string.Empty : _newValue;
              }
              set
              {
                  _newValue = value;
              }
          }

          /// <summary>
          /// Gets or sets a value indicating whether this instance is editable.
          /// </summary>
          /// <value>
          ///   <c>true</c> if this instance is editable; otherwise, <c>false</c>.
          /// </value>
          public bool IsEditable { get; set; }
          
          /// <summary>
          /// Gets a value indicating whether this instance has been changed.
          /// </summary>
          /// <value>
          /// <c>true</c> if this instance is changed; otherwise, <c>false</c>.
          /// </value>
          public bool IsChanged
          {
              get
              {
                  // The parameter counts as changed only when decNewValue differs from decValue
                  // and is neither null nor empty.
                  return !string.IsNullOrEmpty(decNewValue);
              }
          }
      }
}
