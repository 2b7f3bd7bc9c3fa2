// Stand-in for the Pirate web service that the home page asks, a server that can't be had here.
// GET /api/Pirate/{numberPirates} answers with the smallest pile of gold coins those pirates can
// share out, the number alone, or 404 Not Found where no pile up to the largest int works.
var app = WebApplication.Create(args);

app.MapGet("/api/Pirate/{numberPirates:int:min(1)}", (int numberPirates) =>
{
    long numberCoins = MinGoldCoins(numberPirates);
    return numberCoins > 0 ? Results.Text(numberCoins.ToString()) : Results.NotFound();
});

app.Run();

// Each pirate in turn, in the night, divides the pile into N equal shares with one coin left over,
// throws that coin overboard, hides one share (of at least one coin) and leaves the rest; in the
// morning what is left divides into N equal shares with none left over. Only piles that leave one
// coin over from the first division are tried, upward; 0 where none works.
static long MinGoldCoins(int numberPirates)
{
    for (long pile = 1; pile % numberPirates == 1 && pile <= int.MaxValue; pile += numberPirates)
    {
        int left = (int) pile;
        int night = 0;

        while (night < numberPirates && left % numberPirates == 1 && left / numberPirates > 0)
        {
            left -= 1 + left / numberPirates;
            night++;
        }

        if (night == numberPirates && left % numberPirates == 0)
        {
            return pile;
        }
    }

    return 0;
}
