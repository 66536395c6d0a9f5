namespace Belrador.Instruments.AutoSamplers.Rotary.Enums
{
    /// <summary>
    /// Inlet positions. 1 to 16 are the ports of the 16-port stream valve with the three-way valve
    /// off (front), 17 to 32 the same ports with it on (back: port = value - 16). The One* and Two*
    /// members are the front and back backflush ports; their values are their own, so each keeps
    /// its name (the backflush process picks them by name) and E7032PositionsConverter maps them
    /// to a port and a side.
    /// </summary>
    public enum E7032Positions
    {
        None = 0,
        Pos0 = None,
        Pos1 = 1,
        Pos2 = 2,
        Pos3 = 3,
        Pos4 = 4,
        Pos5 = 5,
        Pos6 = 6,
        Pos7 = 7,
        Pos8 = 8,
        Pos9 = 9,
        Pos10 = 10,
        Pos11 = 11,
        Pos12 = 12,
        Pos13 = 13,
        Pos14 = 14,
        Pos15 = 15,
        Pos16 = 16,
        Pos17 = 17,
        Pos18 = 18,
        Pos19 = 19,
        Pos20 = 20,
        Pos21 = 21,
        Pos22 = 22,
        Pos23 = 23,
        Pos24 = 24,
        Pos25 = 25,
        Pos26 = 26,
        Pos27 = 27,
        Pos28 = 28,
        Pos29 = 29,
        Pos30 = 30,
        Pos31 = 31,
        Pos32 = 32,
        Stream8 = Pos8,
        Position15 = Pos15,
        Position16 = Pos16,
        Position31 = Pos31,
        BP1 = Pos17,
        OneA = 101,
        OneB = 102,
        OneC = 103,
        OneD = 104,
        OneE = 105,
        OneF = 106,
        OneG = 107,
        OneH = 108,
        OneI = 109,
        OneJ = 110,
        OneK = 111,
        OneL = 112,
        TwoA = 201,
        TwoB = 202,
        TwoC = 203,
        TwoD = 204,
        TwoE = 205,
        TwoF = 206,
        TwoG = 207,
        TwoH = 208,
        TwoI = 209
    }
}
