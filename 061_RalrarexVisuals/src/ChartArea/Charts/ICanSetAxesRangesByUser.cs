/*
 * User range setters: for Y, both bounds or either alone; for X, only the maximum. Every bound may
 * be null.
 */
namespace Ralrarex.Visuals.ChartArea.Charts;

public interface ICanSetAxesRangesByUser
{
    void SetAxisYRangeByUser(double? yRangeMin, double? yRangeMax);

    void SetAxisYMinRangeByUser(double? yRangeMin);

    void SetAxisYMaxRangeByUser(double? yRangeMax);

    void SetAxisXMaxRangeByUser(double? maxRange);
}
