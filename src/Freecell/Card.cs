/*
 * Models a single playing card as a suit plus a zero-based value, where value -1 marks an empty
 * slot. From those two fields it derives the card's colour, an image-list position and a display
 * label.
 */
using System;

namespace ZalraNix.Freecell
{
    public class Card
    {
        private CardSuit cardSuit;
        private int cardValue;

        public Card()
        {
            SetIsEmptyCard();
        }

        public Card(CardSuit suit, int val)
        {
            cardSuit = suit;
            cardValue = val;
        }

        public void SetIsEmptyCard()
        {
            cardSuit = CardSuit.NONE;
            // IsEmpty checks only this value, so a card counts as empty whenever its value is -1,
            // whatever its suit.
            cardValue = -1;
        }

        public bool IsEmpty     { get { return cardValue == -1; } }
        public bool IsBlackCard { get { return cardSuit == CardSuit.CLUB || cardSuit == CardSuit.SPADE; } }
        public bool IsRedCard   { get { return cardSuit == CardSuit.DIAMOND || cardSuit == CardSuit.HEART; } }

        public int ImageListIndex
        {
            get
            {
                // Stays -1 for NONE or COUNT, because only the four real suits map to positions 0
                // to 3.
                int ret = -1;

                switch (cardSuit)
                {
                    case CardSuit.CLUB: ret = 0; break;
                    case CardSuit.SPADE: ret = 1; break;
                    case CardSuit.DIAMOND: ret = 2; break;
                    case CardSuit.HEART: ret = 3; break;
                }

                return ret;
            }
        }

        public String CardText
        {
            get
            {
                String text;
                switch(cardValue)
                {
                    case 0: text = "A"; break;
                    case 10: text = "J"; break;
                    case 11: text = "Q"; break;
                    case 12: text = "K"; break;
                    // Values are zero-based, so the label is one more than the value; for example
                    // value 1 shows "2" and value 9 shows "10", while 0 and 10 to 12 use the
                    // letters above.
                    default: text = (cardValue + 1).ToString() ; break;
                }

                return text;
            }
        }

        public CardSuit Suit
        {
            get { return cardSuit; }
            set { cardSuit = value; }
        }

        public int CardValue
        {
            get { return cardValue; }
            set { cardValue = value; }
        }

        public enum CardSuit
        {
            NONE = -1,
            CLUB,
            SPADE,
            DIAMOND,
            HEART,
            COUNT
        }
    }
}
