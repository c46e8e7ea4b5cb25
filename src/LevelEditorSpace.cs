/*
 * The level editor's namespace, named by PauseUI; the editor's types are not part of the game.
 */
namespace LevelEditorSpace
{
}
