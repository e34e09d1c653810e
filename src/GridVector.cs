/*
 * Plain pair of integer grid coordinates, x and y, stored by value.
 */
using UnityEngine;

public struct GridVector
{
    public int x;
    public int y;

    public GridVector(int _x, int _y)
    {
        x = _x;
        y = _y;
    }
}
