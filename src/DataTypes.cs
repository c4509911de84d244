using System;

// Backfill segment keys: RefreshSymbols finds its segment by the lower-case names these contain
public static class Instrument
{
    public const string MCX = "MCX";
    public const string CURRENCY = "NSECURR";
    public const string NSECASH = "NSECM";
    public const string NSEFUTURE = "NSEFO";
    public const string SPOTINDEX = "SPOTINDEX";
    public const string NCDEXCASH = "NCDEX";
    public const string OPTIONS = "OPTIONS";
}

// Quotes export: how many days back for one segment
public class CursorPosition
{
    public int Offset;
}

// End-of-day export: the date range for one segment
public class TimeWindow
{
    public DateTime Start;
    public DateTime End;
}

// One minute bar built from the ticks of a symbol
public class Candle
{
    public DateTime Timestamp;
    public double Open;
    public double High;
    public double Low;
    public double Close;
    public double Volume;
}

// The symbols of one backfill segment
public class SymbolEntry
{
    public string[] Values;
}

public class IndexHolder
{
    public int Index;
}
