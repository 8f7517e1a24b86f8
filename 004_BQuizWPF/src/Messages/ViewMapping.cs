using System;
using System.Collections.Generic;
using BQuiz.WPF.Views;

namespace BQuiz.WPF.Messages
{
    /// <summary>
    /// Mapeo que asocia un tipo de vista con su definición de fichero XAML concreta
    /// Si se desea cambiar el contenido del visor de contenidos de la aplicación sólo basta con añadir un nuevo valor a la enumeración
    /// ViewTypes y añadir debajo de "mapping" una entrada que lo asocie con su código XAML
    /// </summary>
    public static class ViewMapping
    {
        /// <summary>
        /// Each ViewTypes value sent through MessageFactory needs an entry here; a value without
        /// one has no view type to open.
        /// </summary>
        public static Dictionary<ViewTypes, Type> mapping = new Dictionary<ViewTypes, Type>
        {
            { ViewTypes.GameSetup, typeof(GameSetup) },
            { ViewTypes.Round, typeof(Views.Round) },
            { ViewTypes.RespondQuestion, typeof(RespondQuestion) },
        };
    }
}
