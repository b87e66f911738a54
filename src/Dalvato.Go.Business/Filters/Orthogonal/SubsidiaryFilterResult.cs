using Dalvato.Go.Business.Commands;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Parameters;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common.DataTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Dalvato.Go.Business.Filters.Orthogonal
{
    /// <summary>
    /// Represente le resultat d'une recherche
    /// </summary>
    [XmlType(AnonymousType = true)]
    public class SubsidiaryFilterResult
    {
        #region champs privés

        /// <summary>
        /// Liste des commandes
        /// </summary>
        private List<Pair<IGeneralDevice, DeviceCommandDescriptor>> _commands;

        /// <summary>
        /// Liste des parametres
        /// </summary>
        private List<DeviceParameterAbstractInstance> _parameters;

        /// <summary>
        /// Liste des ressources
        /// </summary>
        private List<IGeneralResource> _resources;

        #endregion champs privés

        #region Propriétés

        /// <summary>
        /// Liste des commandes
        /// </summary>
        public List<Pair<IGeneralDevice, DeviceCommandDescriptor>> Commands
        {
            get
            {
                // Created on first read, so the getter never returns null, even after XML
                // deserialization leaves the field unset.
                return _commands ?? (_commands = new List<Pair<IGeneralDevice, DeviceCommandDescriptor>>());
            }
        }

        /// <summary>
        /// Liste des coordonnesss des devices contenus dans le snapshot
        /// </summary>
        [XmlIgnore]
        public Set<DeviceCoordinates> DeviceBase
        {
            get
            {
                // A fresh set is built on every read, so later changes to the three lists are
                // picked up, but each read costs a full pass over them.
                var set = new Set<DeviceCoordinates>();

                set.AddRange(Resources.Select(r => r.Coordinates.DeviceCoordinates));
                set.AddRange(Parameters.Select(p => p.Coordinates.DeviceCoordinates));
                // For a command, the device coordinates come from the paired device (FirstItem),
                // not from the descriptor.
                set.AddRange(Commands.Select(c => c.FirstItem.Coordinates));

                return set;
            }
        }

        /// <summary>
        /// Liste des parametres
        /// </summary>
        public List<DeviceParameterAbstractInstance> Parameters
        {
            get
            {
                return _parameters ?? (_parameters = new List<DeviceParameterAbstractInstance>());
            }
        }

        /// <summary>
        /// Liste des ressources
        /// </summary>
        public List<IGeneralResource> Resources
        {
            get
            {
                return _resources ?? (_resources = new List<IGeneralResource>());
            }
        }

        #endregion Propriétés

        #region Méthodes publiques

        /// <summary>
        /// Elimine les composants qui ne font pas partie de la liste des coordonnees fournies
        /// </summary>
        /// <param name="coordinates">La liste des coordonnees autorisees</param>
        public void Filter(IEnumerable<DeviceCoordinates> coordinates)
        {
            // The allowed coordinates are searched once per element in every list. A lazily built
            // sequence is therefore re-enumerated for each element. An empty sequence empties all
            // three lists.
            Resources.RemoveAll(r => !coordinates.Contains(r.Coordinates.DeviceCoordinates));
            Parameters.RemoveAll(p => !coordinates.Contains(p.Coordinates.DeviceCoordinates));
            Commands.RemoveAll(c => !coordinates.Contains(c.FirstItem.Coordinates));
        }

        #endregion Méthodes publiques
    }
}
