/// <summary>
/// Gradient directions, with None added as a fifth value.
/// </summary>
public enum LinearGradientMode
{ 
    Horizontal = 0x00,

    Vertical = 0x01,
    
    ForwardDiagonal = 0x02,
    
    BackwardDiagonal = 0x03,
    None = 0x04
}
