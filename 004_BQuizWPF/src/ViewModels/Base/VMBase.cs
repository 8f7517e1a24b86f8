using System;
using System.Windows;
using BQuiz.Game;
using BQuiz.WPF.Messages.Base;
using GalaSoft.MvvmLight;

namespace BQuiz.WPF.ViewModels.Base
{
    /// <summary>
    /// Todos los ViewModels deben heredar de esta clase.
    /// Contiene prácticamente todas las propiedades y métodos necesarios para intercambiar
    /// información entre una vista (self-contained en el caso de los diálogos modales)
    /// y el visor genérico de contenidos de la aplicación asegurando tipado de datos y validación
    /// </summary>
    public abstract class VMBase : ViewModelBase
    {
        private object[] _parameters;
        public object[] Parameters
        {
            get
            {
                return _parameters;
            }
            set
            {
                _parameters = value;
                // Runs on every assignment, including a repeat or null, so ParametersLoaded must
                // tolerate being called more than once and with null.
                ParametersLoaded();
            }
        }
        /// <summary>
        /// Este método se lanza al cargar la vista con los parámetros asociados a la petición. Sustituye al
        /// código que se debería añadir en esos casos en el constructor y se ejecuta cada vez que se asignan
        /// los parámetros
        /// </summary>
        public abstract void ParametersLoaded();

        private bool _isBusy = false;
        /// <summary>
        /// Esta propiedad debería lanzarse en tiempo de ejecución si existe un proceso prolongado que pueda bloquear la
        /// interfaz de usuario. Su valor se utiliza directamente en la propiedad ViewEnabled que se puede utilizar para
        /// bloquear los controles de un formulario que estén llevando a cabo alguna operación transaccional (esta propiedad
        /// está provista del INotifyPropertyChanged correspondiente). Aplica en vistas con y sin modo de diálogo
        /// </summary>
        public bool IsBusy 
        {
            get
            {
                return _isBusy;
            }
            set
            {
                _isBusy = value;
                RaisePropertyChanged(() => this.IsBusy);
                // Keeps ViewEnabled as the inverse of IsBusy on every change; setting ViewEnabled
                // directly afterwards can break that pairing until IsBusy is set again.
                ViewEnabled = !IsBusy;
            }
        }

        private bool _viewEnabled = true;
        /// <summary>
        /// Asociado a IsBusy proporciona o deshabilita los controles de un formulario durante la ejecución
        /// de procesos transaccionales.
        /// Por defecto la vista siempre está disponible a no ser que el VM la active o la desactive.
        /// </summary>
        public bool ViewEnabled
        {
            get
            {
                return _viewEnabled;
            }
            set
            {
                _viewEnabled = value;
                RaisePropertyChanged(() => this.ViewEnabled);
            }
        }

        private Boolean? _dialogResult = null;
        /// <summary>
        /// Resultado del comportamiento modal de la vista. El usuario podrá pasar a la vista anterior pero no realizar
        /// nada en la actual hasta que se suministre un resultado.
        /// Sólo tiene sentido en vistas modales.
        /// </summary>
        public bool? DialogResult
        {
            get
            {
                return _dialogResult;
            }
            // Private so that only CloseView can set it, which keeps ResultValue and DialogResult
            // set together.
            private set
            {
                _dialogResult = value;
                RaisePropertyChanged(() => this.DialogResult);
            }
        }

        private Object _resultValue;
        /// <summary>
        /// En vistas modales permite establecer un objeto que será devuelto como valor de retorno junto con el resultado del diálogo.
        /// </summary>
        public object ResultValue
        {
            get
            {
                return _resultValue;
            }
            private set
            {
                _resultValue = value;
                RaisePropertyChanged(() => this.ResultValue);
            }
        }

        /// <summary>
        /// Los ViewModels de las vistas modales deben utilizar este método para enviar un mensaje al viewmodel del contenedor genérico
        /// para cerrar el diálogo. El resultado devuelto es True si el usuario ha pulsado el botón aceptar y False si ha pulsado el
        /// botón cancelar (manteniendo el formato clásico de la clase DialogResult)
        /// </summary>
        public void CloseView(bool resultadoDialogo = false, object valorResultado = null)
        {
            // ResultValue is assigned before DialogResult so that a listener reacting to the
            // DialogResult change already sees the final value.
            this.ResultValue = valorResultado;
            this.DialogResult = resultadoDialogo;
        }

    }
}
