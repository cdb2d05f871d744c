/*
 * Keeps an ordered list of cards for one column, with index 0 at the top of the pile and the last
 * entry drawn lowest. It also computes the screen rectangles the column and its last card cover.
 * Each card after the first is offset downward by the card size height, and the full card height
 * comes from the parent form.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;

namespace ZalraNix.Freecell
{
    public class CardColumn
    {
        private ArrayList cardList;
        private Point columnLocation;
        private Size cardSize;
        private FreecellForm parent;

        public CardColumn(FreecellForm parentForm, Size size)
        {
            cardList = new ArrayList();
            columnLocation = Point.Empty;
            cardSize = size;
            parent = parentForm;
        }

        public Point ColumnLocation
        {
            get { return columnLocation; }
            set { columnLocation = value; }
        }

        public Size ColumnSize
        {
            get { return cardSize; }
            set { cardSize = value; }
        }

        public Boolean IsEmpty
        {
            get { return cardList.Count == 0; }
        }

        public int NumCards
        {
            get { return cardList.Count; }
        }

        public Rectangle Rect
        {
            get
            {
                if (IsEmpty)
                {
                    // An empty column still reports the area of one full card, so the empty slot
                    // keeps a real size.
                    return new Rectangle(columnLocation.X, columnLocation.Y, cardSize.Width + 1, parent.GetFullCardHeight() + 1);
                }
                else
                {
                    // Height is one full card plus a step of cardSize.Height + 1 for each card
                    // after the first; for example three cards with a height of 20 add 2 * 21 = 42
                    // to the full card height.
                    return new Rectangle(columnLocation.X, columnLocation.Y, cardSize.Width + 1, parent.GetFullCardHeight() + (cardSize.Height + 1) * (cardList.Count - 1));
                }
            }
        }
        public int LastCard
        {
            get { return cardList.Count - 1; }
        }
        public Rectangle LastCardRect
        {
            get
            {
                // The last card starts (count - 1) card heights below the column top; with four
                // cards and a height of 20 it sits 60 pixels down.
                int y = columnLocation.Y + (cardList.Count - 1) * cardSize.Height;
                return new Rectangle(columnLocation.X, y, cardSize.Width + 1, this.parent.GetFullCardHeight() + 1);
            }
        }

        public void ClearCardList()
        {
            cardList.Clear();
        }

        public void AddCard(Card.CardSuit suit, int cardValue)
        {
            cardList.Add(new Card(suit, cardValue));
        }

        public Card GetCard(int index)
        {
            if (index >= 0 && index < cardList.Count)
            {
                return (Card)cardList[index];
            }
            else
            {
                // Out-of-range indexes return null rather than throwing, so callers must check the
                // result.
                return null;
            }
        }

        public void PopCard(Form form)
        {
            if (cardList.Count > 0)
            {
                // The removed card's area is invalidated while LastCardRect still points at it.
                // The new last card is invalidated after the removal so it is redrawn as the
                // bottom card.
                form.Invalidate(LastCardRect);
                cardList.RemoveAt(cardList.Count - 1);
                
                if (cardList.Count > 0)
                {
                    form.Invalidate(LastCardRect);
                }
            }
        }

        public void RemoveCard(int index)
        {
            if (index >= 0 && index < cardList.Count)
            {
                // Out-of-range indexes are ignored silently, and unlike PopCard nothing is
                // invalidated here.
                cardList.RemoveAt(index);
            }
        }
    }
}
