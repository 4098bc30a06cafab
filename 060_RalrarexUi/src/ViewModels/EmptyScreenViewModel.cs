/*
 * A Screen that adds no members to Caliburn.Micro's Screen base.
 */
using Caliburn.Micro;

namespace Ralrarex.Ui.ViewModels;

public class EmptyScreenViewModel : Screen
{}
