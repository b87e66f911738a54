using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

namespace Dalvato.Tools.LayoutDesigner.LayoutServices
{
    /// <summary>
    /// Class that provides the service pertaining to the layout name creation
    /// </summary>
	public class LayoutNameCreationService : INameCreationService
	{
        /// <summary>
        /// Creates a new name since a container and a type
        /// </summary>
        /// <param name="container">Container where name will be reside</param>
        /// <param name="type">Type of name to create</param>
        /// <returns>Name created</returns>
		public string CreateName(IContainer container, Type type)
		{
      // Rules: with no numbered component of this type the name is Type1; if the smallest number used is
      // above 1 the name takes the number just below it; otherwise it takes the largest plus one.
      // For example, with Label3 and Label5 it returns Label2, and with Label1 and Label2 it
      // returns Label3.
      ComponentCollection componentCollection = container.Components ;
      string baseName = type.Name;
      string actualName = string.Empty;
      int minNumber = int.MaxValue;
      int maxNumber = int.MinValue;
      int count = 0;
			for(int i = 0;i < componentCollection.Count;i++)
			{
        System.ComponentModel.Component component = componentCollection[i] as System.ComponentModel.Component;
        // Only exact type matches are counted, so subclasses of the type are ignored.
        if ((component != null) && (component.GetType() == type))
        {
          count++;
          // A site name that starts with the type name but continues with something other than an
          // integer is skipped.
          string actualSiteName = component.Site.Name;
          if(actualSiteName.StartsWith( baseName ) )
          {
            try
            {
              int val;
              if(!Int32.TryParse(actualSiteName.Substring(baseName.Length), out val))
                continue;
              if(val < minNumber)
                minNumber = val;
              if(val > maxNumber)
                maxNumber = val;
            }
            catch(Exception ex)
            {
              throw ex;
            }     
          } 
        }
            }

        if (count == 0 || minNumber == int.MaxValue )
        {
          actualName = baseName + "1";
        }
        else if (minNumber > 1 )
        {
          int makedAlreadyPresent = minNumber - 1;
          actualName = baseName + makedAlreadyPresent.ToString();
        }
        else 
        {
          int newValue = maxNumber + 1;
          actualName = baseName + newValue.ToString();
        }
			return actualName;
		}

        /// <summary>
        /// Validates the name, throwing if it is not valid
        /// </summary>
        /// <param name="name">Name to validate</param>
		public void ValidateName(string name)
		{
      if(!IsValidName( name) )
        throw new ArgumentException(String.Format("Invalid name: {0} for component",name));
		}

        /// <summary>
        /// Indicates if name is valid
        /// </summary>
        /// <param name="name">Name to validate</param>
        /// <returns>True if name is valid</returns>
		public bool IsValidName(string name)
		{
      // Non consento nomi nulli o vuoti
      if( String.IsNullOrEmpty(name))
        return false;

      // Il nome deve iniziare per LETTERA
      if ( !Char.IsLetter(name,0) )
        return false;

      // Il nome non puo' iniziare con nessuno di questi caratteri
         if ( name.StartsWith( "_" ) ||
              name.StartsWith( "*" ) ||
              name.StartsWith( "-" ) ||
              name.StartsWith( "/" ) ||
              name.StartsWith( "\\" ) ||
              name.StartsWith( "&" ) )
              return false;
      
      // Sono caratteri ammessi solo le lettere e le cifre
      for (int i = 0; i < name.Length ; i++)
      {
        if ( !Char.IsLetterOrDigit( name, i ) )
          return false;
      }
      
      // Dopo la prima cifra sono ammesse solo cifre
      for (int i = 0; i < name.Length ; i++)
      {
        // Once any non-letter appears, the rest of the name must be digits only. For example
        // "Box12" is valid and "Box1a" is not.
        if ( !Char.IsLetter( name, i ) )
        {
          string subName = name.Substring(i);  
          for (int j = 0; j < subName.Length ; j++)
          {
            if ( !Char.IsDigit( subName, j ) )
              return false;
          }
        }
      }

      // Il nome è valido
			return true;
		}
	}
}
