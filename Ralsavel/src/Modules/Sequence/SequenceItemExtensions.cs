/*
 * Answers status questions about a sequence row and changes its status. Every method accepts null,
 * returning false or doing nothing. AutoSetStatus derives the status from whether the row has a
 * method name, and uses the private predicates to decide which move applies.
 */
using Belrador.Common.Modules.Sequence.Enums;
namespace Ralsavel.Modules.Sequence
{
    public static class SequenceItemExtensions
    {
        public static bool GetHasValidMethodName(this SequenceItem sequenceItem)
        {
            if (sequenceItem == null) return false;

            // A name made only of spaces counts as missing.
            if (string.IsNullOrWhiteSpace(sequenceItem.MethodName)) return false;

            return true;
        }

        public static bool GetIsBlank(this SequenceItem sequenceItem)
        {
            if (sequenceItem == null) return false;

            if (sequenceItem.Status == SequenceStatus.Blank) return true;

            return false;
        }

        public static bool GetIsRepeat(this SequenceItem sequenceItem)
        {
            if (sequenceItem == null) return false;

            if (sequenceItem.Status == SequenceStatus.Repeat) return true;

            return false;
        }

        /// <summary>
        /// True for Queued or Blank, false for Repeat, Running and other states.
        /// </summary>
        public static bool GetIsBlankOrQueued(this SequenceItem sequenceItem)
        {
            if (sequenceItem == null) return false;

            if (sequenceItem.Status == SequenceStatus.Queued || sequenceItem.Status == SequenceStatus.Blank) return true;

            return false;
        }

        /// <summary>
        /// These three statuses mark the rows that may still be edited.
        /// </summary>
        public static bool GetIsBlankQueuedOrRepeat(this SequenceItem sequenceItem)
        {
            if (sequenceItem == null) return false;

            if (sequenceItem.Status == SequenceStatus.Queued ||
                sequenceItem.Status == SequenceStatus.Blank ||
                sequenceItem.Status == SequenceStatus.Repeat) return true;

            return false;
        }

        public static bool GetIsQueued(this SequenceItem sequenceItem)
        {
            if (sequenceItem == null) return false;

            if (sequenceItem.Status == SequenceStatus.Queued) return true;

            return false;
        }

        public static bool GetIsQueuedOrRepeat(this SequenceItem sequenceItem)
        {
            if (sequenceItem == null) return false;

            if (sequenceItem.Status == SequenceStatus.Queued || sequenceItem.Status == SequenceStatus.Repeat) return true;

            return false;
        }

        public static bool GetIsBlankOrRepeat(this SequenceItem sequenceItem)
        {
            if (sequenceItem == null) return false;

            if (sequenceItem.Status == SequenceStatus.Blank || sequenceItem.Status == SequenceStatus.Repeat) return true;

            return false;
        }

        /// <summary>
        /// A Blank row with a method becomes Queued; a Queued or Repeat row whose method was
        /// cleared becomes Blank; any other row, such as a running one, keeps its status.
        /// </summary>
        public static void AutoSetStatus(this SequenceItem sequenceItem)
        {
            SetStatus(sequenceItem);
        }

        public static void SetStatusToBlank(this SequenceItem sequenceItem)
        {
            if (sequenceItem == null) return;

            sequenceItem.Status = SequenceStatus.Blank;
        }

        public static void SetStatusToQueue(this SequenceItem sequenceItem)
        {
            if (sequenceItem == null) return;

            sequenceItem.Status = SequenceStatus.Queued;
        }

        public static void SetStatusToRepeat(this SequenceItem sequenceItem)
        {
            if (sequenceItem == null) return;

            sequenceItem.Status = SequenceStatus.Repeat;
        }


        #region Private Members


        /// <summary>
        /// Needs both a usable method name and the Blank status.
        /// </summary>
        private static bool GetCanBlankItemBeSetToQueued(this SequenceItem sequenceItem)
        {
            if (sequenceItem == null) return false;

            if (sequenceItem.GetHasValidMethodName() && sequenceItem.IsBlank())
                return true;

            return false;
        }

        private static bool GetCanBlankOrRepeatItemBeSetToQueued(this SequenceItem sequenceItem)
        {
            if (sequenceItem == null) return false;

            if (sequenceItem.GetHasValidMethodName() && sequenceItem.GetIsBlankOrQueued())
                return true;

            return false;
        }

        /// <summary>
        /// The reverse move: a Queued or Repeat row that has lost its method name.
        /// </summary>
        private static bool GetCanQueuedOrRepeatItemBeSetToBlank(this SequenceItem sequenceItem)
        {
            if (sequenceItem == null) return false;

            if (!sequenceItem.GetHasValidMethodName() && sequenceItem.GetIsQueuedOrRepeat())
                return true;

            return false;
        }

        /// <summary>
        /// Queuing is tested first. The two tests cannot both be true, because one needs a method
        /// name and the other needs none.
        /// </summary>
        private static void SetStatus(this SequenceItem sequenceItem)
        {
            if (sequenceItem == null) return;

            if (sequenceItem.GetCanBlankItemBeSetToQueued())
                sequenceItem.SetStatusToQueue();
            else if (sequenceItem.GetCanQueuedOrRepeatItemBeSetToBlank())
                sequenceItem.SetStatusToBlank();
        }



        #endregion
    }
}
