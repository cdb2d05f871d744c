/*
 * Records the squares of a jump sequence in order, each with a flag telling whether the piece was
 * crowned there, using an ArrayList as a stack whose top is the last element. Push appends; Pop
 * and PeekAtSquare use the newest entry, while GetSquareAt indexes from the oldest at 0. Empty or
 * out-of-range reads return null instead of throwing.
 */
using System;
using System.Collections;

namespace ZalraNix.Checkers
{
      public class JumpStack
      {
            ArrayList jumpList;

            public class JumpData
            {
                  public Square square;
                  public bool turnedKing;

                  public JumpData(Square loc, bool king)
                  {
                        square = loc;
                        turnedKing = king;
                  }
            }//class JumpData

            public JumpStack()
            {
                  jumpList = new ArrayList();
            }
            public void Push(JumpData item)
            {
                  jumpList.Add(item);
            }

            public JumpData Pop()
            {
                  if (jumpList.Count == 0)
                        return null;

                  JumpData d = (JumpData)jumpList[jumpList.Count - 1];
                  // Removing from the end keeps Pop cheap, since no other elements shift.
                  jumpList.RemoveAt(jumpList.Count - 1);
                  return d;
            }

            public Square PeekAtSquare()
            {
                  if (jumpList.Count > 0)
                  {
                        JumpData d = (JumpData)jumpList[jumpList.Count - 1];
                        return d.square;
                  }
                  else
                        return null;
            }
            
            public Square GetSquareAt(int i)
            {
                  // With three entries, only indices 0 to 2 return a square; 3 or -1 give null.
                  if ((i >= jumpList.Count) || (i < 0))
                        return null;
                  
                  JumpData d = (JumpData)jumpList[i];
                  return d.square;
            }

            public void Clear()
            {
                  jumpList.Clear();
            }

            public int Count
            {
                  get { return jumpList.Count; }
            }

      }//class JumpStack
}
