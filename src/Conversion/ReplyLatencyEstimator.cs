/*
 * Keeps a sliding window of the latest 100 replies, each tagged with one of three kinds and a
 * delay, with running delay sums and counts for each kind. RecordReply updates the window, and
 * Recalculate must then run to refresh EstimatedDelay, the mean delay over the kinds seen recently
 * enough.
 */
using System.Collections.Generic;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.DataAcquisition.Engine.FieldBusManagement;

namespace Conversion
{
	internal class ReplyLatencyEstimator
	{
		private int estimatedDelay;

		private int shortSlotCount;

		private Queue<Pair<UDPReplyType, uint>> history;

		private int historyLength;

		private const int DefaultHistoryLength = 100;

		private const int FirstKindAgeLimit = 100;

		private const int ThirdKindAgeLimit = 5;

		private const int SecondKindAgeLimit = 20;

		private const int ReplyKindCount = 3;

		private int[] delaySums = new int[ReplyKindCount];

		private int[] replyCounts = new int[ReplyKindCount];

		private int[] repliesSinceLastSeen = new int[ReplyKindCount];

		private int[] ageLimits = new int[ReplyKindCount];

		internal ReplyLatencyEstimator()
		{
			historyLength = DefaultHistoryLength;
			history = new Queue<Pair<UDPReplyType, uint>>(DefaultHistoryLength);
			// Seeds the window with 100 identical replies, so the first Recalculate gives 500.
			for (int j = 0; j < DefaultHistoryLength; j++)
			{
				RecordReply(new Pair<UDPReplyType, uint>(UDPReplyType.Matched, 500u));
			}
			ageLimits[0] = FirstKindAgeLimit;
			ageLimits[2] = ThirdKindAgeLimit;
			ageLimits[1] = SecondKindAgeLimit;
		}

		internal void RecordReply(Pair<UDPReplyType, uint> reply)
		{
			int kind = (int)reply.FirstItem;
			int delay = (int)reply.SecondItem;
			delaySums[kind] += delay;
			replyCounts[kind]++;
			// Reset here, then raised by the loop below, so the kind just recorded ends at 1.
			repliesSinceLastSeen[kind] = 0;
			history.Enqueue(reply);
			while (history.Count > historyLength)
			{
				Pair<UDPReplyType, uint> pair = history.Dequeue();
				kind = (int)pair.FirstItem;
				delay = (int)pair.SecondItem;
				delaySums[kind] -= delay;
				replyCounts[kind]--;
				if (delaySums[kind] < 0 || replyCounts[kind] < 0)
				{
					delaySums[kind] = 0;
					replyCounts[kind] = 0;
				}
			}
			for (int i = 0; i < ReplyKindCount; i++)
			{
				repliesSinceLastSeen[i]++;
			}
		}

		internal void Recalculate()
		{
			int delay = 0;
			int replyCount = 0;
			for (int i = 0; i < ReplyKindCount; i++)
			{
				// With the limit of 5, a kind drops out after four replies of other kinds, because
				// its count goes 1, 2, 3, 4, 5.
				if (repliesSinceLastSeen[i] < ageLimits[i])
				{
					delay += delaySums[i];
					replyCount += replyCounts[i];
				}
			}
			// No counted replies, or a sum that wrapped negative, gives int.MaxValue.
			if (replyCount <= 0 || delay < 0)
			{
				delay = int.MaxValue;
			}
			else
			{
				delay /= replyCount;
			}
			estimatedDelay = delay;
			shortSlotCount = replyCounts[1];
		}

		internal int EstimatedDelay => estimatedDelay;

		internal int ShortSlotCount => shortSlotCount;
	}
}
