/*
 * Layer masks for Physics.Raycast: onlyIncluding(9) hits objects on layer 9 and nothing else.
 */
public static class Layers
{
    public static int onlyIncluding(params int[] layers)
    {
        int mask = 0;
        for (int i = 0; i < layers.Length; i++)
        {
            mask |= 1 << layers[i];
        }
        return mask;
    }
}
