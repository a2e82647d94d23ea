/*
 * Routes control messages to a model: the controller keeps the model passed to its constructor,
 * and ControlHub calls the model's load or update method that matches each message.
 */
using Mvc.DerivedPattern.NorthWind.Tutorial.Models;

namespace Mvc.DerivedPattern.NorthWind.Tutorial.Controllers {
    public class Controller {
        Model EmployeeModel;

        /// <summary>
        /// A null model is stored as is, and each of the five messages then throws a
        /// NullReferenceException when ControlHub runs.
        /// </summary>
        public Controller( Model employeeModel) {
            this.EmployeeModel = employeeModel;
        }        


        /// <summary>
        /// The switch has no default, so a cast value outside the five members does nothing.
        /// </summary>
        public void ControlHub ( NorthWindControlMessages msg ) {
            switch (msg) {
                case NorthWindControlMessages.LoadTreeData:
                    this.EmployeeModel.LoadTreeData();
                    break;
                case NorthWindControlMessages.LoadEmployeeDetails:
                    this.EmployeeModel.LoadEmployeeDetails();
                    break;
                case NorthWindControlMessages.LoadOrderDetails:
                    this.EmployeeModel.LoadOrderDetails();
                    break;
                case NorthWindControlMessages.UpdateEmployeeDetails:
                    this.EmployeeModel.UpdateEmployeeDetails();
                    break;
                case NorthWindControlMessages.UpdateOrder:
                    this.EmployeeModel.UpdateOrder();
                    break;
            }
            
        }

        /// <summary>
        /// A new member does nothing until ControlHub gets a case for it.
        /// </summary>
        public enum NorthWindControlMessages {
            LoadTreeData = 0,
            LoadEmployeeDetails = 1,
            LoadOrderDetails = 2,
            UpdateEmployeeDetails = 3,
            UpdateOrder = 4
        }
    }
}
