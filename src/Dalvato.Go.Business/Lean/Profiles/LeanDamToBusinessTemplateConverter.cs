/*
 * Builds a LeanDeviceTemplate from a data-acquisition device description and its driver, filling
 * identity, authoring notes with source driver details, model ids, a QR code derived from those
 * ids, serial settings, tagged resources and commands. Options supplies the resource type codes
 * that receive the "pin" and "star" tags; it starts as TemplateFactoryOptions.Default and can be
 * replaced before Convert is called. Each call generates a new Guid and stamps the current UTC
 * time, so converting the same input twice gives templates that differ in Id and ReleaseDate.
 */
using System;
using System.Linq;
using Dalvato.Go.DataAcquisition.Common.NewInterfaces;
using Dalvato.Go.DataAcquisition.Engine.Drivers;

namespace Dalvato.Go.Business.Lean.Profiles;

public class LeanDamToBusinessTemplateConverter
{
    public LeanDamToBusinessTemplateConverter()
    {
    }

    public TemplateFactoryOptions Options { get; set; } = TemplateFactoryOptions.Default;

    public LeanDeviceTemplate Convert(INewDaDriverToLeanDeviceTemplateInfo damDevice, Driver driver)
    {
        var template = new LeanDeviceTemplate
        {
            Id = Guid.NewGuid(),
            AuthoringNotes = new AuthoringNotes
            {
                Author = "Dalvato Controls",
                ReleaseDate = DateTime.UtcNow,
                IsInvalid = damDevice.IsInvalid,
                SourceDriver = GetSourceDriverInfo(driver)
            },
            Model = new ModelIdentification
            {
                MaskId = damDevice.MaskId,
                PolyId = damDevice.PolyId,
                ModelName = damDevice.ModelName
            },
            Communication = new CommunicationInformation
            {
                Protocol = damDevice.Protocol
            }
        };

        // Runs after Model is assigned because the code is looked up from its MaskId and PolyId;
        // QrCode stays null when no case matches.
        template.QrCode = GetQrCode(template.Model);

        // Serial line settings are copied only when the driver defines them; otherwise the
        // template keeps the CommunicationInformation defaults.
        if (damDevice.CommunicationInfo.IsDefinedInDriver)
        {
            template.Communication.BaudRate = damDevice.CommunicationInfo.BaudRate;
            template.Communication.Parity = damDevice.CommunicationInfo.Parity;
            template.Communication.DataBits = damDevice.CommunicationInfo.DataBits;
            template.Communication.StopBits = damDevice.CommunicationInfo.StopBits;
        }

        foreach (var damResource in damDevice.Resources)
        {
            // A resource starts online only for Always or Manual existence; every other existence
            // value leaves it offline.
            var online = damResource.Existence == LeanPrecomputedExistence.Always ||
                         damResource.Existence == LeanPrecomputedExistence.Manual;

            var resource = new LeanResourceDescriptor
            {
                Id = damResource.Id,
                OrderIndex = damResource.Index,
                Online = online,
                UnitCodes = [..damResource.UnitCodes],
                Haccp = BusinessObjects.Ids.ResourceId.TypicalHaccp.Contains(damResource.Id)
            };
            resource.SetMultipleUnitCodes();
            // Every resource is logged both historically and quickly, whatever the source data
            // says.
            resource.LoggedHistorical = true;
            resource.LoggedQuick = true;

            // Add the category tags
            var categoryTags = LeanTranspositions.GetCategoryTags(damResource.ResourceCategory).ToList();
            if (categoryTags.Count > 0)
            {
                categoryTags.ForEach(tag => resource.AddSystemTag(tag));
            }

            // Add the resource type tags
            var typeTags = LeanTranspositions.GetResourceTypesTags(damResource.ResourceType).ToList();
            resource.AddSystemTags(typeTags);

            // Pin and star lookups compare the resource id's TypeCode with the option arrays, so a
            // code present in both lists gets both tags.
            if (Options.DefaultPinResourceIds.Contains(damResource.Id.TypeCode))
            {
                resource.AddSystemTag("pin");
            }

            if (Options.DefaultStarResourceIds.Contains(damResource.Id.TypeCode))
            {
                resource.AddSystemTag("star");
            }

            template.AddResource(resource);
        }

        foreach (var damCommand in damDevice.Commands)
        {
            // Commands carry only their id; nothing else is copied from the source command.
            var command = new LeanCommand
            {
                Id = damCommand.Id
            };

            template.Commands.Add(command);
        }

        // Called once, after all resources and commands have been added.
        template.NormalizeOrder();
        return template;
    }

    private string? GetQrCode(ModelIdentification modelIdentification)
    {
        var poly = modelIdentification.PolyId;
        var mask = modelIdentification.MaskId;

        // The mask picks the code, and for a few masks the poly refines it: for 780, poly 1049
        // falls in the inclusive range 1047 to 1051 and takes the first code, while 1046 or 1052
        // takes the second; for 756, any poly other than 1025 or 1026 gives null.
        switch (mask)
        {
            case 447:
                return "IDPHC";
            case 613:
                return "CMCTA";
            case 750:
                return "IDNXP";
            case 755:
                return "RTXVS";
            case 756:
                return poly switch
                {
                    1025 => "RTX_V",
                    1026 => "RTD_V",
                    _ => null
                };
            case 779:
                return "EWNXD";
            case 780:
                return poly is >= 1047 and <= 1051 ? "EWNXN" : "EWNXP";
            case 787:
                return "EWNXL";
            case 791:
                return poly switch
                {
                    0 => "EWNXA",
                    _ => "EWNXO"
                };
            case 792:
                return "IDEPH";
            case 801:
                return "EWEPH";
            case 806:
                return "RTXTP";
            case 813:
                return "CRCTA";
            case 844:
                return "EWNXR";
            default:
                return null;
        }
    }

    private SourceDriverInfo? GetSourceDriverInfo(Driver? d)
    {
        // A missing driver or missing Anagraphics leaves SourceDriver null instead of throwing.
        if (d?.Anagraphics == null)
        {
            return null;
        }

        // Only the file name is kept; the directory part of the path is dropped.
        var fileName = System.IO.Path.GetFileName(d.Anagraphics.ActualFilename);
        // The ticks build a DateTime of unspecified kind, which ToUniversalTime treats as local
        // time when converting it to UTC.
        var date = new DateTime(d.Anagraphics.GenerationDateAsTicks).ToUniversalTime();
        var guid = d.Anagraphics.GenerationGuid.ToString();
        return new SourceDriverInfo
        {
            Id = guid,
            Date = date,
            Name = fileName
        };
    }
}
