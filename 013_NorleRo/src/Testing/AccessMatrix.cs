using NorleRo.Classes;

namespace NorleRo.Testing;

/// <summary>
/// Rows of cells for test grids: each new cell takes the next value of the generator, and reads
/// outside the rows made so far fail instead of throwing.
/// </summary>
public class AccessMatrix<TValue>(Getter<TValue> generator, int columns)
{
    private readonly List<IProperty<TValue>[]> rows = [];

    public int Count => rows.Count;

    /// <summary>
    /// Grows the matrix to count rows; a matrix that already has them stays as it is.
    /// </summary>
    public void Add(int count)
    {
        while (rows.Count < count)
            rows.Add([.. Enumerable.Range(0, columns).Select(_ => IProperty<TValue>.Just(generator()))]);
    }

    public bool TryGet(int column, int row, out IProperty<TValue> cell)
    {
        cell = default!;
        if (row < 0 || row >= rows.Count || column < 0 || column >= columns)
            return false;
        cell = rows[row][column];
        return true;
    }
}
