/*
 * Wraps two lists of chart series, one of them for a pie chart, together with a status and an
 * error message.
 */
using System.Collections.Generic;

namespace Allarel.Models
{
    public class _responsechartmodel
    {
        public List<_responseChart> _objChartDetail { get; set; }
        public List<_responseChart> _objpieChartDetail { get; set; }
        public string ErrorMsg { get; set; }
        public string Status { get; set; }
    }
}
