using System;

namespace KLP
{

/// <summary>
/// Mutable pair whose equality compares both members by value.
/// </summary>
public class Pair<FirstType, SecondType>
{

    private FirstType first;
    private SecondType second;

    public Pair(FirstType first, SecondType second)
    {
        this.first = first;
        this.second = second;
    }

    public FirstType First
    {
        get { return first; }
        set { first = value; }
    }
    public SecondType Second
    {
        get { return second; }
        set { second = value; }
    }

    public override bool Equals(object obj)
    {
        if( obj == null )
        {
            return false;
        }

        if( obj == this )
        {
            return true;
        }

        // A Pair with different type arguments fails this cast, so it compares unequal.
        Pair<FirstType, SecondType> objAsPair = obj as Pair<FirstType, SecondType>;
        if( objAsPair == null)
        {
            return false;
        }

        // Two null members count as equal, and a null member never equals a non-null one.
        return (
            ( first == null && objAsPair.first == null)
            || 
            ( first != null && first.Equals( objAsPair.first ) ) ) 
        && (
            ( second == null && objAsPair.second == null )
            || 
            ( second != null && second.Equals( objAsPair.second ) ) );
    }

    public override int GetHashCode()
    {
        unchecked
        {
            int hash = ( first == null ) ? 0 : first.GetHashCode();
            return hash * 31 + ( ( second == null ) ? 0 : second.GetHashCode() );
        }
    }
}

}
