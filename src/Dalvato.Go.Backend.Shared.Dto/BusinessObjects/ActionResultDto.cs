/*
 * Reports the outcome of an action as a type code, success flag and message.
 */
using System;

namespace Dalvato.Go.Backend.Shared.Dto.BusinessObjects
{
    public class ActionResultDto
    {
        public int Type { get; set; }
        public bool IsSuccessful { get; set; }
        public string Message { get; set; }
    }
}
