namespace Dalvato.Go.DataAcquisition.Engine.Drivers
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Dalvato.Go.Common.Helpers;
    using Dalvato.Go.DataAcquisition.Common;
    using Dalvato.Go.DataAcquisition.Engine.Binarization;
    using Dalvato.Go.DataAcquisition.Engine.Drivers.Detection;
    using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;

    /// <summary>
    /// A device driver: its anagraphics and its bodies. The binary driver file holds one archived
    /// record per part, in the order of the DriverParts flags (Anagraphics, AutoAcquisitionBody,
    /// ParametersBody, RVD, Auxiliary, RVDImages), so each part is loaded on demand by skipping
    /// the records before it.
    /// </summary>
    [Serializable]
    [ArchiveType(20000)]
    public partial class Driver
    {
        private const uint ANAGRAPHICS_PID = 1;
        private const uint AUTO_ACQUISITION_BODY_PID = 2;
        private const uint PARAMETERS_BODY_PID = 3;
        private const uint RVD_BODY_PID = 4;
        private const uint AUXILIARY_BODY_PID = 5;
        private const uint RVD_IMAGES_BODY_PID = 6;

        /// <summary>
        /// The parts in file order; the position of a part is the number of records to skip.
        /// </summary>
        private static readonly DriverParts[] PartsInFileOrder =
        {
            DriverParts.Anagraphics, DriverParts.AutoAcquisitionBody, DriverParts.ParametersBody,
            DriverParts.RVD, DriverParts.Auxiliary, DriverParts.RVDImages
        };

        private readonly object _sync = new object();

        public Driver()
        {
        }

        public Driver(string runTimeFilename)
        {
            RunTimeFilename = runTimeFilename;
        }

        #region Parts

        [ArchiveProperty(ANAGRAPHICS_PID)]
        public Anagraphics Anagraphics { get; set; }

        [ArchiveProperty(AUTO_ACQUISITION_BODY_PID)]
        public AutoAcquisitionBody AutoAcquisitionBody { get; set; }

        [ArchiveProperty(PARAMETERS_BODY_PID)]
        public ParametersBody ParametersBody { get; set; }

        [ArchiveProperty(RVD_BODY_PID)]
        public RVDBody RVDBody { get; set; }

        [ArchiveProperty(AUXILIARY_BODY_PID)]
        public AuxiliaryBody AuxiliaryBody { get; set; }

        [ArchiveProperty(RVD_IMAGES_BODY_PID)]
        public RVDImagesBody RVDImagesBody { get; set; }

        #endregion

        #region Runtime data

        /// <summary>
        /// The file the driver parts are loaded from.
        /// </summary>
        public string RunTimeFilename { get; set; }

        /// <summary>
        /// The parts currently loaded.
        /// </summary>
        public DriverParts LoadedParts { get; set; }

        /// <summary>
        /// How many devices are using this driver.
        /// </summary>
        public int DriverUsers { get; set; }

        public bool IsAnagraphicsLoaded => (LoadedParts & DriverParts.Anagraphics) == DriverParts.Anagraphics;
        public bool IsAutoAcquisitionBodyLoaded => (LoadedParts & DriverParts.AutoAcquisitionBody) == DriverParts.AutoAcquisitionBody;
        public bool IsParametersBodyLoaded => (LoadedParts & DriverParts.ParametersBody) == DriverParts.ParametersBody;
        public bool IsRVDBodyLoaded => (LoadedParts & DriverParts.RVD) == DriverParts.RVD;
        public bool IsAuxiliaryBodyLoaded => (LoadedParts & DriverParts.Auxiliary) == DriverParts.Auxiliary;
        public bool IsRVDImagesBodyLoaded => (LoadedParts & DriverParts.RVDImages) == DriverParts.RVDImages;
        public bool AreClientDetectionBodiesLoaded => (LoadedParts & DriverParts.ClientDetection) == DriverParts.ClientDetection;

        /// <summary>
        /// The parameters of the parameters body, or null when it is not loaded.
        /// </summary>
        public SerializableDictionary<uint, ParameterSpecification> Parameters => ParametersBody?.Parameters;

        #endregion

        #region Loading and saving

        /// <summary>
        /// Builds a driver from a driver file: the file is valid when its anagraphics decode.
        /// </summary>
        public static (Driver driver, bool success) TryCreateFromFile(FileInfo fileInfo)
        {
            if (fileInfo == null || !fileInfo.Exists)
            {
                return (null, false);
            }

            Driver driver = new Driver(fileInfo.FullName);
            if (!driver.LoadBinaryDriverParts(DriverParts.Anagraphics))
            {
                return (null, false);
            }

            return (driver, true);
        }

        /// <summary>
        /// Loads the given parts (those not loaded yet) from RunTimeFilename.
        /// </summary>
        /// <returns>True when every requested part is loaded.</returns>
        public bool LoadBinaryDriverParts(DriverParts parts)
        {
            lock (_sync)
            {
                DriverParts missing = parts & ~LoadedParts;
                if (missing == DriverParts.None)
                {
                    return true;
                }

                byte[] content;
                try
                {
                    content = File.ReadAllBytes(RunTimeFilename);
                }
                catch (Exception ex)
                {
                    EngineLog.AddMessage(EngineLogClass.Error, new string[] { RunTimeFilename, ex.Message });
                    return false;
                }

                bool success = true;
                for (int index = 0; index < PartsInFileOrder.Length; index++)
                {
                    DriverParts part = PartsInFileOrder[index];
                    if ((missing & part) != part)
                    {
                        continue;
                    }

                    object partObject;
                    try
                    {
                        Conversion.ObjectSerializer deserializer = new Conversion.ObjectSerializer();
                        deserializer.SetPayload(content);
                        partObject = deserializer.Deserialize(index);
                    }
                    catch (Exception)
                    {
                        partObject = null;
                    }

                    if (!SetPart(part, partObject))
                    {
                        success = false;
                        continue;
                    }

                    LoadedParts |= part;
                }

                return success;
            }
        }

        /// <summary>
        /// Loads the given parts from the given driver file, which becomes RunTimeFilename.
        /// </summary>
        public bool LoadBinaryDriverParts(string filename, DriverParts parts)
        {
            RunTimeFilename = filename;
            return LoadBinaryDriverParts(parts);
        }

        /// <summary>
        /// Writes the mask into the driver file's anagraphics when they carry none, so the mask no
        /// longer has to be inferred from the file name. previousMask is the mask the file carried
        /// (null when none); previousDelta is true when it carried a different one.
        /// </summary>
        public static void InjectMaskIfNotPresent(string filename, uint mask, out uint? previousMask, out bool previousDelta)
        {
            previousMask = null;
            previousDelta = false;
            Driver driver = new Driver(filename);
            driver.LoadBinaryDriverParts(DriverParts.All);
            if (driver.Anagraphics == null)
            {
                return;
            }

            previousMask = driver.Anagraphics.MaskNumber;
            if (previousMask.HasValue)
            {
                previousDelta = previousMask.Value != mask;
                return;
            }

            driver.Anagraphics.MaskNumber = mask;
            driver.SaveBinary(filename);
        }

        /// <summary>
        /// Adds a compiled specification to the body that holds its kind: resources, network
        /// commands and parameters under their id, writes and write arguments under their storage
        /// key. False when the key is taken or the kind has no place here.
        /// </summary>
        public bool AddSpecification<T>(uint id, T specification) where T : ICompilable
        {
            switch (specification)
            {
                case ResourceSpecification resource:
                    return TryAdd(AutoAcquisitionBody.Resources, id, resource);
                case NetCommandSpecification command:
                    return TryAdd(AutoAcquisitionBody.NetCommands, id, command);
                case ParameterSpecification parameter:
                    return TryAdd(ParametersBody.Parameters, id, parameter);
                case WriteSpecification write:
                    return TryAdd(AutoAcquisitionBody.WriteOperations, write.KeyForStorage, write);
                case WriteArgumentSpecification argument:
                    return TryAdd(AutoAcquisitionBody.WriteArguments, argument.KeyForStorage, argument);
                default:
                    return false;
            }
        }

        private static bool TryAdd<TKey, TValue>(IDictionary<TKey, TValue> items, TKey key, TValue value)
        {
            if (items.ContainsKey(key))
            {
                return false;
            }

            items.Add(key, value);
            return true;
        }

        /// <summary>
        /// Drops the given parts from memory; they are loaded again on demand.
        /// </summary>
        public void UnloadBinaryDriverParts(DriverParts parts)
        {
            lock (_sync)
            {
                foreach (DriverParts part in PartsInFileOrder)
                {
                    if ((parts & part) == part)
                    {
                        SetPart(part, null);
                        LoadedParts &= ~part;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the driver file: one archived record per part, in file order.
        /// </summary>
        public void SaveBinary(string filename)
        {
            ChainOfArrays<byte> chain = new ChainOfArrays<byte>();
            foreach (DriverParts part in PartsInFileOrder)
            {
                chain.Add(BinarizationHelpers.BinarySerialize(GetPart(part)));
            }

            File.WriteAllBytes(filename, chain.MergeAll());
        }

        private object GetPart(DriverParts part)
        {
            switch (part)
            {
                case DriverParts.Anagraphics: return Anagraphics;
                case DriverParts.AutoAcquisitionBody: return AutoAcquisitionBody;
                case DriverParts.ParametersBody: return ParametersBody;
                case DriverParts.RVD: return RVDBody;
                case DriverParts.Auxiliary: return AuxiliaryBody;
                case DriverParts.RVDImages: return RVDImagesBody;
                default: return null;
            }
        }

        /// <summary>
        /// Stores a decoded part; a null or mistyped object is refused (except when unloading).
        /// </summary>
        private bool SetPart(DriverParts part, object value)
        {
            switch (part)
            {
                case DriverParts.Anagraphics:
                    Anagraphics = value as Anagraphics;
                    if (Anagraphics != null)
                    {
                        Anagraphics.ActualFilename = RunTimeFilename;
                    }
                    return Anagraphics != null;
                case DriverParts.AutoAcquisitionBody:
                    AutoAcquisitionBody = value as AutoAcquisitionBody;
                    return AutoAcquisitionBody != null;
                case DriverParts.ParametersBody:
                    ParametersBody = value as ParametersBody;
                    return ParametersBody != null;
                case DriverParts.RVD:
                    RVDBody = value as RVDBody;
                    return RVDBody != null;
                case DriverParts.Auxiliary:
                    AuxiliaryBody = value as AuxiliaryBody;
                    return AuxiliaryBody != null;
                case DriverParts.RVDImages:
                    RVDImagesBody = value as RVDImagesBody;
                    return RVDImagesBody != null;
                default:
                    return false;
            }
        }

        #endregion

        #region Queries

        /// <summary>
        /// Gets the anagraphic record of the model the identity codes name, or null.
        /// </summary>
        public AnagraphicRecord GetAnagraphicRecord(IdentityCodeCollection identityCodeCollection)
        {
            if (Anagraphics?.AnagraphicLookup == null || identityCodeCollection == null)
            {
                return null;
            }

            foreach (IdentityCode code in identityCodeCollection)
            {
                if (code != null && Anagraphics.AnagraphicLookup.TryGetValue(code, out AnagraphicRecord record))
                {
                    return record;
                }
            }

            return null;
        }

        /// <summary>
        /// Adds the addresses the resources read, for detection.
        /// </summary>
        public void GetResourceDetectionAddresses(MemoryAddressCollection addresses)
        {
            if (AutoAcquisitionBody?.Resources == null)
            {
                return;
            }

            foreach (ResourceSpecification resource in AutoAcquisitionBody.Resources.Values)
            {
                AddAddress(addresses, resource.ValueAccessCoordinates);
            }
        }

        /// <summary>
        /// Adds the addresses the existence conditions of the network commands read, for detection.
        /// </summary>
        public void GetNetworkCommandsDetectionAddresses(MemoryAddressCollection addresses)
        {
            if (AutoAcquisitionBody?.NetCommands == null)
            {
                return;
            }

            foreach (NetCommandSpecification command in AutoAcquisitionBody.NetCommands.Values)
            {
                command.ExistenceCondition?.AddAddresses(addresses);
            }
        }

        /// <summary>
        /// Adds the addresses the existence conditions of the RVD items read, for detection.
        /// </summary>
        public void GetRVDDetectionAddresses(MemoryAddressCollection addresses)
        {
            if (RVDBody?.Items == null)
            {
                return;
            }

            foreach (RVD.RVDItemSpecification item in RVDBody.Items)
            {
                item.Existence?.AddAddresses(addresses);
            }
        }

        /// <summary>
        /// The parameter specifications, or null when the parameters body can't be loaded.
        /// </summary>
        public SerializableDictionary<uint, ParameterSpecification> GetParameters()
        {
            if (!LoadBinaryDriverParts(DriverParts.ParametersBody))
            {
                return null;
            }

            return ParametersBody.Parameters;
        }

        /// <summary>
        /// Adds the addresses holding the values of the given parameters.
        /// </summary>
        public static MemoryAddressCollection GetParameterAddresses(IEnumerable<ParameterSpecification> parameters)
        {
            MemoryAddressCollection addresses = new MemoryAddressCollection();
            if (parameters != null)
            {
                foreach (ParameterSpecification parameter in parameters)
                {
                    AddAddress(addresses, parameter.ValueAccessCoordinates);
                }
            }

            return addresses;
        }

        private static void AddAddress(MemoryAddressCollection addresses, AccessCoordinates coordinates)
        {
            if (coordinates?.MemoryAddress != null)
            {
                addresses.AddMemoryAddress(coordinates.MemoryAddress);
            }
        }

        #endregion
    }
}
