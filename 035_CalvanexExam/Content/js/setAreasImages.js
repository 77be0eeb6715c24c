/* setAreasImages.js: stand-in, the exam player's scripts are not part of this repository. */
