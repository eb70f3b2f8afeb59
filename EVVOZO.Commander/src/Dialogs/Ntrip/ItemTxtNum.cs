/*
 * Pairs a display text with an integer; equality and hashing use only Value, so items with
 * different text but the same Value are equal.
 */
namespace EVVOZO.Commander.Dialogs.Ntrip
{
    public class ItemTxtNum
    {
        public string Text { get; set; }
        public int Value { get; set; }

        public override bool Equals(object rhs)
        {
            ItemTxtNum item = rhs as ItemTxtNum;
            return null != item && item.Value == Value;
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }
    }
}
