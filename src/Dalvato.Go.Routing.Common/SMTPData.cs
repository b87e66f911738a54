/*
 * Sends the message body one chunk per step. Each step is a new instance that holds the shared
 * chunk list and its own index, and after the last chunk control passes to the end-of-data step.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalvato.Go.Routing.Common
{
    class SMTPData : SMTPStepProcessor
    {
        int _index;
        List<string> _dataLines;

        public SMTPData(Message msg, SMTPConfiguration conf, SMTPSession session, List<string> dataLines, int index)
            : base(msg, conf, session)
        {
            _dataLines = dataLines;
            _index = index;
            SkipReply = true;
        }

        public override RoutingReport FailureReason
        {
            get { return RoutingReport.DataError; }
        }

        protected override string SpecializedGetSentBytes()
        {
            return _dataLines[_index];
        }

        protected override SMTPStepProcessor SpecializedProcessReceivedBytes(ReturnCode[] returnCodes, string[] data)
        {
            // With three chunks, steps run at indexes 0, 1 and 2, and the third reply makes the
            // index 3, equal to Count, so SMTPDataEnd follows. The list must hold at least one
            // chunk, since the first step reads index 0.
            _index++;
            if (_index < _dataLines.Count)
                return new SMTPData(Message, Configuration, Session, _dataLines, _index);
            return new SMTPDataEnd(Message, Configuration, Session);
        }
    }
}
