using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Lean
{
    /// <summary>
    ///     DTO for serializing one object in response to GET /models.
    /// </summary>
    public class LeanModelDto : IdNameDto<string, string>
    {
    }
}
