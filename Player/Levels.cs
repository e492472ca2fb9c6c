public static partial class Scenes
{
    static void Game1() {}
    static void Game2() {}
    static void Game3() {}
    static void Game4() {}
    static void Game5() {}
    static void Game6() {}
    static void Game7() {}
    static void Game8() {}
    static void Game9() {}
    static void Game10() {}
    static void Game11() {}
    static void Game12() {}
    static void Game13() {}
}
